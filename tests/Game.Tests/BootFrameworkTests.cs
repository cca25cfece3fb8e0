/*
 * Tests of booting to the title screen and of the loader framework under it. Some tests boot the
 * whole game in a GameRun, poll frames until a named object or condition appears, and end the run
 * when the using block disposes it. Others build framework objects directly and check one rule
 * each: queued actions, named loading flags, XML element lists, config loaders, balloon loads and
 * the retry cap.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>Boot to the title, and the loader framework's rules it rests on.</summary>
public class BootFrameworkTests
{
	[Fact]
	public void BootShowsCopyrightThenFadesTheTitleIn()
	{
		using (var run = new GameRun()) {
			run.Until("BootFrame/Title");
			var title = UnityEngine.Object.FindObjectOfType<LPDBootFrameCoroutine_Title>();
			run.Until(() => title.isPlayed, "title faded in");
			Assert.Equal("TOUCH START", GameObject.Find("BootFrame/Title/touch").GetComponent<UILabel>().text);
			Assert.False(GameObject.Find("BootFrame").transform.Find("Copyright").gameObject.activeSelf);
			Assert.Equal(0f, BackGroundFrame.getScreenMaskObject().GetComponent<UISprite>().alpha);
			// The keys are sorted before comparing, so the check does not depend on the
			// dictionary's enumeration order.
			Assert.Equal(new[] { "ScreenBlack", "ScreenFilter", "ScreenWhite" }, LocationEntityBase<BackGroundFrame>.getInstance().screenfiler.Keys.OrderBy(k => k));
			Assert.Equal("bgm_Title_loop", SystemBase<AudioManager2>.Instance.playing[AudioManager2.eKind.BGM]);
			Assert.Contains("GetApiEndpoint", run.Apis);
			Assert.False(LoadBase.isLoading());

			// the common message table: arguments formatted, a missing key gives ""
			Transform bg = LocationEntityBase<BackGroundFrame>.getInstance().transform;
			// With argument "E1" the message splits into four comma-separated parts and contains
			// "(E1)", which shows the argument was formatted into the text.
			Assert.Equal(4, Messages.get(bg, "RecoverActions.toTitle", "E1").Split(',').Length);
			Assert.Contains("(E1)", Messages.get(bg, "RecoverActions.toTitle", "E1"));
			Assert.Equal("", Messages.get(bg, "No.such.key"));

			// a dialog button runs its action
			bool yes = false;
			// The action closes the dialog itself, which is why IsActiveDialog reads false after
			// the tap.
			DialogController.setActive(new[] { "t", "m", "OK" }, () => { yes = true; DialogController.setActive(false, false); });
			Assert.True(DialogController.IsActiveDialog);
			run.Tap("BackGroundFrame/Dialog/window/submit");
			Assert.True(yes);
			Assert.False(DialogController.IsActiveDialog);
		}
	}

	[Fact]
	public void QueuedActionRunsOnceWhenItsConditionHoldsAndAFailingEntryIsDropped()
	{
		// Clearing the singleton first keeps entries queued by earlier tests from running during
		// this one.
		Singleton<QueboxCollection>.ClearInstance();
		bool ready = false;
		int runs = 0, polls = 0;
		QueboxCollection.createQueboxAndAddQue("a", () => ready, () => runs++);
		// This condition throws on its first poll. polls still being 1 after three Invoke calls
		// shows the entry was dropped, not polled again.
		QueboxCollection.createQueboxAndAddQue("bad", () => { polls++; throw new InvalidOperationException(); }, () => { });
		QueboxCollection.Invoke();
		Assert.Equal(0, runs);
		ready = true;
		// The first Invoke ran nothing because ready was false. This one runs the action, and the
		// next one does not run it again, so runs ends at 1.
		QueboxCollection.Invoke();
		QueboxCollection.Invoke();
		Assert.Equal(1, runs);
		Assert.Equal(1, polls);
	}

	/// <summary>
	/// The flag is kept per caller name. "change" is set, then "a" is set twice. Clearing "change"
	/// leaves loading on. One clear of "a" ends it, so the two sets of "a" were not counted.
	/// </summary>
	[Fact]
	public void LoadingLastsUntilEveryCallerHasCleared()
	{
		new GameObject("LoaderSetting").AddComponent<LoaderSetting>();
		LoadBase.ResetAndSetLoading("change");
		LoadBase.isLoading(true, "a");
		LoadBase.isLoading(true, "a");
		LoadBase.isLoading(false, "change");
		Assert.True(LoadBase.isLoading());
		LoadBase.isLoading(false, "a");
		Assert.False(LoadBase.isLoading());
	}

	[Fact]
	public void ConfigElementsKeepTheirOrderAndTypedAttributes()
	{
		var doc = new XmlDocument();
		// A's ReqBGM_isLoop='1' is read as true. Only B has a nested element, so only B gets
		// childcontent.
		doc.LoadXml("<L><elements><element name='A' resource='r' ReqBGM_isLoop='1' id='x'/><element name='B'><element name='C'/></element></elements></L>");
		var list = new UriElements((XmlElement)doc.DocumentElement.FirstChild);
		// The values are ordered by key before their names are compared, and they are then looked
		// up by the keys 0 and 1.
		Assert.Equal(new[] { "A", "B" }, list.values.OrderBy(v => v.Key).Select(v => v.Value.name));
		Assert.True(list.values[0].ReqBGM_isLoop);
		Assert.Null(list.values[0].childcontent);
		Assert.NotNull(list.values[1].childcontent);
	}

	[Fact]
	public void TwoLoadsOfABundleWhoseDownloadFailsBothEnd()
	{
		using (var run = new GameRun()) {
			run.Until("BootFrame/Title");
			// The server is stopped and every cache and loaded bundle is cleared, so both loads of
			// "Preload" must download and fail.
			run.Server.Stop();
			Directory.Delete(Path.Combine(Application.persistentDataPath, "AssetBundleCache"), true);
			Caching.CleanCache();
			AssetBundleDLFromXML.UnloadAll(true, false, false);
			var first = new FactoryAssetFromAssetBundle<GameObject>();
			var second = new FactoryAssetFromAssetBundle<GameObject>();
			BackGroundFrame frame = LocationEntityBase<BackGroundFrame>.getInstance();
			frame.StartCoroutine(first.loadAsync("Preload", null, false));
			frame.StartCoroutine(second.loadAsync("Preload", null, false));
			// Both loaders must reach isLoaded even though their download failed, and no table is
			// left registered for the bundle.
			run.Until(() => first.isLoaded && second.isLoaded, "both loads ended");
			Assert.Null(AssetBundleDLFromXML.instance.table("Preload"));
		}
	}

	[Fact]
	public void AConfigLoaderIsReusedByNameAndALocationWaitsWhileItsConfigLoads()
	{
		var location = new GameObject("ReadyCheck").AddComponent<AssetBundleViewer>();
		ILoadXmlUser loader = LoaderAttatch.setConfig<LoadXmls_Messages>("ReadyCheck");
		// A second setConfig with the same name returns the same loader object.
		Assert.Same(loader, LoaderAttatch.setConfig<LoadXmls_Messages>("ReadyCheck"));
		// The location's GameObject has the config's name. It reads not ready while that config is
		// registered and ready once the config is removed.
		Assert.False(LoaderAttatch.checkConfigReady(location));
		LoaderAttatch.RemoveConfig("ReadyCheck");
		Assert.True(LoaderAttatch.checkConfigReady(location));
		UnityEngine.Object.DestroyImmediate(location.gameObject);
	}

	[Fact]
	public void ABalloonForAnObjectNotInTheSceneStillEndsItsLoad()
	{
		var doc = new XmlDocument();
		doc.LoadXml("<L><elements><element name='nobody' balloon='1'/></elements></L>");
		UriElement element = new UriElements((XmlElement)doc.DocumentElement.FirstChild).values[0];
		var prefabs = new GameObject("Balloons").AddComponent<LoadPrefabs>();
		var factory = new FactoryPrefabFromUriElement();
		IEnumerator load = factory.LoadFromUriElement(element, prefabs);
		// The enumerator is drained in a plain loop with no frames run, yet the result reaches
		// loaded even though no object named "nobody" exists.
		while (load.MoveNext()) { }
		Assert.True(factory.result.loaded);
		UnityEngine.Object.DestroyImmediate(prefabs.gameObject);
	}

	[Fact]
	public void TryLoopStopsAtItsCap()
	{
		int n = 0;
		// The method always returns true, so the cap alone ends the loop: Next returns true three
		// times and then false, giving n = 3.
		var loop = new TryLoop(3).setMethod(() => true);
		while (loop.Next()) { n++; }
		Assert.Equal(3, n);
	}
}
