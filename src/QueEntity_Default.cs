/*
 * Queue entry that wraps one Action and invokes it on every Execute call.
 */
using System;
using UnityEngine;

public class QueEntity_Default : IQueEntity
{
	public QueEntity_Default( Action e ){
		this.action = e;
	}

	// プロパティ
	private Action action {
		get;set;
	}

	public void Execute(){
		this.action();
	}
}
