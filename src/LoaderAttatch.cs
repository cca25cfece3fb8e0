/*
 * Attaches loader components to scene objects and keeps a registry of named configuration loaders
 * under one config root object. Registered loaders are keyed as "Configure_" plus a name;
 * setConfig creates or reuses one, the readiness checks look for ones still loading, and Reset
 * destroys them all. _LoadLocationConfigure loads a location's configuration and waits through a
 * queue until it is loaded. Its callback then creates the auto component object and calls the
 * location's post action.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Xml;

public class LoaderAttatch
{
public static readonly string									CONFIG_PATH = "Configure";
private static GameObject										config_root = null;
private static Dictionary<string, ILoadXmlUser>					stack_configs = new Dictionary<string, ILoadXmlUser>();


static public void AutoComponent(GameObject go, GameObject target = null)
{
	if (LoaderSetting.AttatchActionsUse)
	{
		// All is used as a loop: the lambda always returns true, so every setting is visited. Each
		// key names a descendant, including go itself, and the first match gets the component type
		// in the value.
		LoaderSetting.AttatchActions.All(
			(setting) => {
				Transform t = go.GetComponentsInChildren<Transform>().FirstOrDefault(
					(t2) => { return t2.name == setting.Key; }
				);
				if (t == null) { return true; }
				Component coms = t.gameObject.AddComponent(setting.Value);
				if (typeof(LoadPrefabs) == coms.GetType())
				{
					(coms as LoadPrefabs).location_component =  LoadUri.getRootTransform(go.transform).GetComponent(typeof(ILocationEntity)) as ILocationEntity;
				}
				return true;
			}
		);
	}
	else
	if(target != null)
	{
		LoadPrefabs loadconfig = target.transform.gameObject.AddComponent<LoadPrefabs>();
			loadconfig.location_component = LoadUri.getRootTransform(go.transform).GetComponent<ILocationEntity>();
	}else{
		// Without a target, the first descendant named LoaderSetting.prefab receives LoadPrefabs;
		// if none exists nothing is added.
		Transform t = go.GetComponentsInChildren<Transform>().FirstOrDefault(
			(t2) => { return t2.name == LoaderSetting.prefab; }
		);
		if (t != null)
		{
			LoadPrefabs loadconfig = t.gameObject.AddComponent<LoadPrefabs>();
			loadconfig.location_component = LoadUri.getRootTransform(go.transform).GetComponent<ILocationEntity>();
			}
	}
}

static public UriListInclude CreateAutoComponentObjectFromIndex(GameObject target,string xmlname, string index)
{
	return new UriListInclude().LoadConfigure(target, xmlname, index);
}

static public LoadPrefabs CreateAutoComponentObjectFromIndex(GameObject target, string index)
{
	// Auto attach is off here so LoadPrefabs is added only once, directly below.
	GameObject go = CreateAutoComponentObject(target,false);
	LoadPrefabs loader = go.AddComponent<LoadPrefabs>();
	return loader.setChildnodeFromIndex(index);
}
static public GameObject CreateAutoComponentObject(GameObject obj)
{
	return CreateAutoComponentObject(obj, true);
}
static public GameObject CreateAutoComponentObject(GameObject obj,bool EnableAutocomponent)
{
	GameObject o = null;
	// A null parent yields null with no object created.
	if (obj != null)
	{
		o = new GameObject(LoaderSetting.prefab);
		o.transform.parent = obj.transform;
		if(EnableAutocomponent){
			// Passing the new child as target means that, unless attach actions are in use,
			// LoadPrefabs goes on this child.
			AutoComponent(obj, o);
		}
	}
	return o;
}
static public void Reset()
{
	foreach (KeyValuePair<string, ILoadXmlUser> kv in stack_configs)
	{
		if (kv.Value != null)
		{
			GameObject.Destroy(kv.Value.gameObject);
		}
	}
	stack_configs.Clear(); 
	GameObject.Destroy(config_root);
}
private static string private_configname(string name)
{
	// For example "Title" becomes "Configure_Title".
	return CONFIG_PATH + "_" + name;
}

static public GameObject getConfigRootObject()
{
	if (config_root == null)
	{
		config_root = new GameObject(CONFIG_PATH);
		GameObject.DontDestroyOnLoad(config_root);
	}

	return config_root;
}

//******Custom check function
static public bool checkConfigReady<T>(T hundle) where T : class
{
	int count_n = 0;
	
	LocationEntityBase<T> container = hundle as LocationEntityBase<T>;
	if (container == null || container.gameObject == null)
	{
		// Codes 1 and 2 count as ready: 1 when no live container exists, 2 when no registered
		// loader matching its message file or name is still loading. Only 3, where some match is
		// still loading, returns false.
		count_n = 1;
	}else
	if ((from c in stack_configs where (
			(!string.IsNullOrEmpty(container.MessageFilename) && c.Key == private_configname(container.MessageFilename))
			|| c.Key == private_configname(container.name)) 
			&& !c.Value.isLoaded()
			select 1).Count() == 0)
	{
		count_n = 2;
	}else
	{
		count_n = 3;
	}

	return (count_n < 3);
}

//******
static public bool checkConfigReady(string name = null)
{
	// Names with no registered loader count as ready.
	if ((from c in stack_configs where c.Key == private_configname(name) && !c.Value.isLoaded() select 1).Count() > 0)
	{
		return false;
	}
	return true;
}
static public ILoadXmlUser setConfig<T>(string setting_name) where T : ILoadXmlUser
{
	string name = private_configname(setting_name);
	if (getLoader(setting_name) == null)
	{
		// New loaders get their own object under the shared config root; an existing entry is
		// returned unchanged, whatever type was asked for.
		stack_configs[name] = FactoryPrefab.Initialize(new GameObject(name), LoaderAttatch.getConfigRootObject()).AddComponent<T>();
	}

	return stack_configs[name];
}

static public XmlDocument getConfigData(string setting_name)
{
	ILoadXmlUser loader = getLoader(setting_name);
	// A missing loader or missing data yields an empty document rather than null.
	return (loader != null && loader.data != null) ? loader.data : new XmlDocument();
}

static private ILoadXmlUser getLoader(string setting_name)
{
	string name = private_configname(setting_name);
	return (stack_configs.ContainsKey(name)) ? stack_configs[name] : null;
}
static public void RemoveConfig(string setting_name)
{
	//削除
	string name = private_configname(setting_name);
	if (stack_configs.ContainsKey(name))
	{
		GameObject.Destroy(stack_configs[name].gameObject);
		stack_configs.Remove(name);
	}
}


	
static public void CreateAutoComponentObject_AfterLoadConfigure<T>(GameObject scene, ILocationEntity containar) where T : ILoadXmlUser
{
	if(containar != null && containar.gameObject != null){
		ILocationEntity cont = containar;
		_LoadLocationConfigure<T>(scene, containar, () =>
		{
			CreateAutoComponentObject(scene);
			
			// The container is checked again because it may be gone by the time the configuration
			// finishes loading.
			if (cont != null && cont.gameObject != null)
			{
				cont.AutoComponentPostAction();
			}
		});
	}
}
static private void _LoadLocationConfigure<T>(GameObject scene, ILocationEntity containar, Action callback) where T : ILoadXmlUser
{
	if (string.IsNullOrEmpty(containar.AutoComponentName()))
	{
		// No configuration name means nothing to load, so the callback runs at once.
		callback();
	}else{
		string configname = scene.name;
		ILoadXmlUser loader = getLoader(configname);
		if (loader != null)
		{
			// setConfig reuses a registered loader, so the old one is unregistered as well.
			RemoveConfig(configname);
		}

		string read_name = containar.AutoComponentName();
		setConfig<T>(configname).setAction(containar.OnLoadedConfig, containar.OnMissingConfig).Load(read_name);

		//***** Quebox
		string quebox_name = "_LoadLocationConfigure." + typeof(T) + "." + containar.GetHashCode() + "."+ Time.time;
		Func<bool> chk = () =>
		{
			// The wait ends when the loader is loaded or has been removed from the registry.
			return (getLoader(configname) == null || getLoader(configname).isLoaded());
		};
		QueboxCollection.createQueboxAndAddQue(quebox_name, chk, callback);
	}
}
}
