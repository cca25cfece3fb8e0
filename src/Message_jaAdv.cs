/*
 * Loads an XML message set for one VSequence event and answers text lookups from it. The
 * constructor builds a category from the sequence's type and event id, resolves a file path,
 * attaches a loader and starts loading. get then queries the loaded XML, and Destroy removes the
 * loader's game object.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using Object = UnityEngine.Object;

//NOTE: It is for template.
public class Message_jaAdv : ILanguage
{
    // Constructors
    public Message_jaAdv(VSequence c)
    {
        category = string.Format(VSequence.name_format, c.GetType(), c.eventid);
        filename = LoaderSetting_Method.getApiPath(category, LoadXmls_VSequenceMessages.mytype);
        instance = LoaderAttatch.setConfig<LoadXmls_VSequenceMessages>(filename) as LoadXmls_VSequenceMessages;
        // Loading starts here, so isLoaded may still be false right after construction; until then
        // get logs a warning and returns an empty string.
        instance.Load(category);
    }

    // Properties
    private LoadXmls_VSequenceMessages instance { get; set; }

    // Methods
    public override bool isLoaded()
    {
        return instance.isLoaded();
    }
    public override string get(string index)
    {
        try {
            if (instance.isLoaded()) {
                var n = instance.data.SelectNodes(LoadUri.getSelectNodeString(index));
                // Only the first matching node is used; when nothing matches, Item(0) gives null,
                // and the catch below logs it and returns an empty string.
                return n.Item(0).InnerText;

            } else {

                Debug.LogWarning("is not Loaded!   ...{0}, {1}, {2}, {3}, {4}",
                        isLoaded(), instance, category, index,
                        LoadUri.getSelectNodeString(index));
                return string.Empty;
            }
        } catch (Exception e) {
            Debug.LogWarning("Exception!   *******\n..{0}, {1}, {2}, {3}, {4}, {5}",
                    isLoaded(), instance, category, index,
                    LoadUri.getSelectNodeString(index), e);
            return string.Empty;
        }
    }

    public override void Destroy()
    {
        Object.Destroy(instance.gameObject);
    }
}
