/*
 * Keeps one ILanguage table per name in a singleton dictionary and formats message strings from
 * them. Lookups take the table name from the parent URI of a Transform. The entry key is either an
 * explicit name or the calling method's "DeclaringType.Name", read from the stack trace. Tables
 * are created on first request, can be registered ahead with setTable, and are destroyed and
 * dropped by Remove.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

using UnityEngine;

using Object = UnityEngine.Object;

//NOTE: It is for template. please use user to singletonClass.
public class Messages : Singleton<Messages>
{
    // Constructors
    public Messages()
    {
    }

    // Properties
    private Dictionary<string, ILanguage> message_tables = new Dictionary<string, ILanguage>();// message_tables[category][index]

    // Methods methodbase
    private static readonly string COMMON = "BackGroundFrame";
    public static string get(Transform current_location_transform, params object[] args)
    {
        Debug.LogError("! this message get method is not work in ios 64bit");
        // Frame 1 is the method that called get, so its declaring type and name become the message
        // key, for example "Foo.Start".
        MethodBase method = new StackTrace(true).GetFrame(1).GetMethod();
        return string.Format(get_from_frame_methodbase(current_location_transform, method), args);
    }
    public static string get(Transform current_location_transform, int index, params object[] args)
    {
        Debug.LogError("! this message get method is not work in ios 64bit");
        // index counts extra frames above the caller: with 0 this matches the overload above, and
        // with 1 it reads the caller's caller.
        MethodBase method = new StackTrace(true).GetFrame(index + 1).GetMethod();
        return string.Format(get_from_frame_methodbase(current_location_transform, method), args);
    }
    public static string get(Transform current_location_transform, string index, params object[] args)
    {
        return string.Format(get_from_index_name(current_location_transform, index), args);
    }

    public static ILanguage table()
    {
        return table(COMMON);
    }
    public static ILanguage table(string name)
    {
        return Singleton<Messages>.GetInstance().getTable(name);
    }

    public static bool isLoaded(string name)
    {
        return Singleton<Messages>.GetInstance().getTable(name).isLoaded();
    }

    private static string get_from_index_name(Transform current_location_transform, string name)
    {
        try {
            // Trim strips whitespace around the stored text; any exception in the lookup is
            // logged, and "..." is returned in place of the message.
            return table(LoadUri.getUriParent(current_location_transform)).get(name).Trim();
        } catch (Exception e) {
            Debug.LogError("Exception! *******************\n{0}", e);
            return "...";
        }
    }
    private static string get_from_frame_methodbase(Transform current_location_transform, MethodBase method)
    {
        return get_from_index_name(current_location_transform, getMessageIndexFormat(method));
    }
    private static string getMessageIndexFormat(MethodBase method)
    {
        return string.Format("{0}.{1}", method.DeclaringType, method.Name);
    }
    private ILanguage getTable(string name)
    {
        // Unknown names get a new Message_ja that is cached, so each name is built at most once
        // and a lookup never finds no table.
        if (!(message_tables.ContainsKey(name))) {
            message_tables.Add(name, new Message_ja(name));
        }

        return message_tables[name];
    }
    public static void setTable(string name, ILanguage instance)
    {
        // An existing table wins: a later setTable for the same name is ignored and the given
        // instance is not stored.
        if (!(Singleton<Messages>.GetInstance().message_tables.ContainsKey(name))) {
            Singleton<Messages>.GetInstance().message_tables.Add(name, instance);
        }
    }

    public static void Remove(string name)
    {
        if ((Singleton<Messages>.GetInstance().message_tables.ContainsKey(name))) {
            // Destroy runs while the entry is still in the dictionary, then the name is freed for
            // a new table.
            Singleton<Messages>.GetInstance().message_tables[name].Destroy();
            Singleton<Messages>.GetInstance().message_tables.Remove(name);
        }
    }
}
