/*
 * Checks AppSettings, a ScriptableObject of app, UI, scene and platform settings, against its
 * defaults and the rules its getters and setters keep. Instances come from
 * ScriptableObject.CreateInstance. Private members are reached by reflection, through Set and the
 * cached singleton field. App builds an AppInformation with chosen short bundle ids. Per-type
 * values are checked by switching ActiveAppType and reading the same properties again.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AppSettingsTests : SceneTest
{
	/// <summary>
	/// This private static field backs AppSettings.Instance. Tests clear it before and after use so
	/// no cached asset carries over between tests.
	/// </summary>
	static readonly FieldInfo instance = typeof(AppSettings).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static);

	/// <summary>
	/// Tries a field of that name first, public or not, then a property. A name that is neither
	/// throws, since GetProperty then gives null.
	/// </summary>
	static void Set(object target, string member, object value)
	{
		const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
		var field = target.GetType().GetField(member, flags);
		if (field != null) field.SetValue(target, value);
		else target.GetType().GetProperty(member, flags).SetValue(target, value);
	}

	/// <summary>
	/// A later tuple for the same type overwrites an earlier one. With no tuples, the field keeps
	/// the default from CreateInstance.
	/// </summary>
	static AppSettings.AppInformation App(params (MageAppType type, string id)[] shortIds)
	{
		var app = ScriptableObject.CreateInstance<AppSettings>().appInfo;
		var ids = new Dictionary<MageAppType, string>();
		foreach (var (type, id) in shortIds) ids[type] = id;
		if (shortIds.Length > 0) Set(app, "_shortBundleIds", ids);
		return app;
	}

	/// <summary>
	/// Reading Instance twice must give the same object, loaded from the resource path
	/// "Settings/AppSettings" and then kept in the cleared field. The finally block clears the
	/// field again even when an assert fails.
	/// </summary>
	[Fact]
	public void InstanceIsTheResourceAssetWithItsDefaults()
	{
		var asset = ScriptableObject.CreateInstance<AppSettings>();
		Resources.Add("Settings/AppSettings", asset);
		instance.SetValue(null, null);
		try
		{
			Assert.Same(asset, AppSettings.Instance);
			Assert.Same(asset, AppSettings.Instance);
		}
		finally
		{
			instance.SetValue(null, null);
		}
		Assert.Equal("en", asset.UI.DefaultLangStr);
		Assert.Equal("UI/Sounds/SingleClick", asset.UI.UriClick);
		Assert.Equal(12, asset.UI.SupportedLang.Count);
		Assert.Equal("dummy", asset.appInfo.ProductName);
		Assert.Equal("1.0.0.0", asset.appInfo.BundleVersion);
		Assert.Equal("com.example.dummy", asset.appInfo.BundleIdentifier);
		Assert.Equal(new[] { 0, 1, 2 }, new[] { asset.Scene.LogoIndex, asset.Scene.MainIndex, asset.Scene.ContentIndex });
		Assert.Equal(RuntimePlatform.Android, asset.ActivePlatform);
		Assert.Equal(2, asset.PNSList.Count);
		Assert.Equal("UI/CPUIViewControl", asset.CP.UriPrefabs[MageAppUILang.en]);
		Assert.Equal("UI/InAppUIViewControl", asset.IAP.UriPrefabs[MageAppUILang.ru]);
		Assert.Equal("UI/GetFullVersionViewControl", asset.IAP.GetFullVersionUriPrefabs[MageAppUILang.en]);
		Assert.NotNull(asset.Effect.fading);
	}

	/// <summary>
	/// Ids are the prefix, a dot, then the short id. No ids or an empty id give "com.example.*",
	/// "game" gives "com.example.game", and AppId matches BundleIdentifier. An Android prefix of
	/// "Org.Kids" (Android is the asset's default active platform) gives "Org.Kids.game" and the
	/// safe lower form "org.kids". An empty prefix map falls back to "com.example".
	/// </summary>
	[Fact]
	public void BundleIdentifiersUseThePrefixAndAWildcardForMissingIds()
	{
		Assert.Equal("com.example.*", App().GetBundleIdentifier(MageAppType.Full));

		var app = App((MageAppType.Full, "game"), (MageAppType.Lite, ""));
		Assert.Equal("com.example.game", app.BundleIdentifier);
		Assert.Equal(app.BundleIdentifier, app.AppId);
		Assert.Equal("com.example.*", app.LiteVersionAppId);
		Assert.Equal("com.example.*", App((MageAppType.Full, "")).BundleIdentifier);

		Set(app, "prefixBundleId", new Dictionary<RuntimePlatform, string> { { RuntimePlatform.Android, "Org.Kids" } });
		Assert.Equal("Org.Kids.game", app.FullVersionAppId);
		Assert.Equal("org.kids", app.GetSafeLowerPrefixBundleId());
		Set(app, "prefixBundleId", new Dictionary<RuntimePlatform, string>());
		Assert.Equal("com.example", app.GetSafePrefixBundleId());
	}

	/// <summary>
	/// Switching to Single makes both the Full and Lite app ids "com.example.solo" and
	/// FullVersionShortBundleId "solo". LiteVersionShortBundleId stays "gamelite", and
	/// GetFullVersionAppUrl still gives the Full id. IsCurrentAppProduct accepts the Lite and
	/// Single ids but rejects "dummy", the default product name, except on an app whose only id is
	/// Full's.
	/// </summary>
	[Fact]
	public void SingleAppUsesItsOwnIdsForFullAndLite()
	{
		var app = App((MageAppType.Full, "game"), (MageAppType.Lite, "gamelite"), (MageAppType.Single, "solo"));
		Assert.Equal("com.example.game", app.FullVersionAppId);
		Assert.Equal("com.example.gamelite", app.LiteVersionAppId);
		Assert.Equal("com.example.game", app.FullVersionAppUrlScheme);
		Assert.Equal("game", app.FullVersionShortBundleId);

		app.ActiveAppType = MageAppType.Single;
		Assert.Equal("com.example.solo", app.FullVersionAppId);
		Assert.Equal("com.example.solo", app.LiteVersionAppId);
		Assert.Equal("solo", app.FullVersionShortBundleId);
		Assert.Equal("gamelite", app.LiteVersionShortBundleId);
		Assert.Equal("com.example.game", app.GetFullVersionAppUrl());

		Assert.True(app.IsCurrentAppProduct("gamelite") && app.IsCurrentAppProduct("solo"));
		Assert.False(app.IsCurrentAppProduct("dummy"));
		Assert.True(App((MageAppType.Full, "game")).IsCurrentAppProduct("dummy"));
	}

	[Fact]
	public void VersionNameAndBinarySplitAreKeptPerAppType()
	{
		var app = App();
		app.UpdateBuildVersion("2.1-beta");
		app.ProductName = "Cats";
		app.SplitApplicationBinary = true;
		app.usePatchOBB = true;
		Assert.Equal("2.1-beta", app.BundleVersion);
		Assert.True(app.usePatchOBB);

		app.ActiveAppType = MageAppType.Lite;
		Assert.Equal("1.0.0.0", app.BundleVersion);
		Assert.Equal("dummy", app.ProductName);
		app.usePatchOBB = true;
		Assert.False(app.usePatchOBB);
		Assert.Equal("Lite", app.ActiveAppTypeStr);
	}

	/// <summary>
	/// Moving to Single turns PNS.enabled off and grows PNSList from 2 entries to 3. Assigning null
	/// to PNSList is expected to refill it with Full enabled. ActiveAppDomain starts empty and
	/// stores the given map by reference, and the domain in it is expected to end up with two
	/// AppLinks.
	/// </summary>
	[Fact]
	public void PnsSettingsFollowTheAppType()
	{
		var settings = ScriptableObject.CreateInstance<AppSettings>();
		settings.PNS.enabled = true;
		settings.appInfo.ActiveAppType = MageAppType.Single;
		Assert.False(settings.PNS.enabled);
		Assert.Equal(3, settings.PNSList.Count);
		settings.PNSList = null;
		Assert.True(settings.PNSList[MageAppType.Full].enabled);

		var links = new Dictionary<string, AppSettings.AppDomainSettings> { { "home.example", new AppSettings.AppDomainSettings() } };
		Assert.Empty(settings.ActiveAppDomain);
		settings.ActiveAppDomain = links;
		Assert.Same(links, settings.ActiveAppDomain);
		Assert.Equal(2, links["home.example"].AppLinks.Count);
	}

	/// <summary>
	/// A map with one language is replaced, so cn reads false. A full 12-entry map is kept by
	/// reference. After tr is removed from that map, the getter again returns 12 entries with en
	/// and ru on and cn off, so a partial map never reaches callers.
	/// </summary>
	[Fact]
	public void LanguageMapIsRebuiltWhenShortAndGuardedAgainstPartialMaps()
	{
		var ui = ScriptableObject.CreateInstance<AppSettings>().UI;
		ui.SupportedLang = new Dictionary<MageAppUILang, bool> { { MageAppUILang.cn, true } };
		Assert.False(ui.SupportedLang[MageAppUILang.cn]);

		var all = new Dictionary<MageAppUILang, bool>(ui.SupportedLang) { [MageAppUILang.cn] = true };
		ui.SupportedLang = all;
		Assert.Same(all, ui.SupportedLang);

		all.Remove(MageAppUILang.tr);
		Assert.Equal(12, ui.SupportedLang.Count);
		Assert.True(ui.SupportedLang[MageAppUILang.en] && ui.SupportedLang[MageAppUILang.ru] && !ui.SupportedLang[MageAppUILang.cn]);
	}

	/// <summary>
	/// A set click name becomes the tail of "UI/Sounds/". An empty one is replaced by "SingleClick"
	/// on read.
	/// </summary>
	[Fact]
	public void ClickNameFallsBackToSingleClick()
	{
		var ui = ScriptableObject.CreateInstance<AppSettings>().UI;
		Set(ui, "ClickName", "Pop");
		Assert.Equal("UI/Sounds/Pop", ui.UriClick);
		Set(ui, "ClickName", "");
		Assert.Equal("SingleClick", ui.ClickName);
	}
}
