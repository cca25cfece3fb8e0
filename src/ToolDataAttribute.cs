/*
 * Attribute that can be applied several times to a class, property or field. Each instance holds
 * use and enable flags and an item name, fixed by the constructor and readable only through
 * getters, and subclasses do not inherit it.
 */
using System;
using UnityEngine;


[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = false)]
public class ToolDataAttribute : Attribute
{
	private bool m_bUse;
	private bool m_bEnable;
	private string m_strItemName = null;

    public ToolDataAttribute( bool bUse , bool bEnable , string strItemName )
    {
	    this.m_bUse = bUse;
	    this.m_bEnable = bEnable;
	    this.m_strItemName = strItemName;
    }
    
    public bool Use{get{return m_bUse;}}
    public bool Enable{get{return m_bEnable;}}
    public string ItemName{get{return m_strItemName;}}
    
}
