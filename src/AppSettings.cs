/*
 * Holds the app's settings as one ScriptableObject asset that is edited through Full Inspector and
 * split into nested serializable sections: push notifications, app links, downloadable content,
 * cross-promotion, in-app purchases, scenes, UI, effects and app information. Instance loads the
 * shared asset from Resources on first access and caches it. Many values are stored per
 * MageAppType in dictionaries, and their getters read the entry for appInfo.ActiveAppType, so
 * switching the active type changes what PNS, ProductName, BundleVersion, ShortBundleId and the
 * APK expansion flags return. Getters create missing dictionaries with default entries on first
 * read, so reading a property can itself change the serialized data.
 */
using UnityEngine;
using System;
using FullInspector;
using System.Text.RegularExpressions;
using System.Collections.Generic;

public class AppSettings : BaseScriptableObject<FullSerializerSerializer>
{
	/// <summary>
	/// assetName and subPath are passed with the ".asset" extension to the Resources loader in
	/// Instance.
	/// </summary>
	private const string assetName = "AppSettings";
	private const string subPath = "Settings/";
	/// <summary>
	/// Matches a non-empty string made only of digits and dots, such as "2.3.1". GetVersion parses
	/// only strings that match, so "2.3b" or an empty string keeps the default version.
	/// </summary>
	private const string bundleVersionPattern = "^([\\d\\.]+)$";

	/// <summary>
	/// Cached shared instance, filled on the first read of Instance.
	/// </summary>
	private static AppSettings _instance = null;

	#region PNS

	/// <summary>
	/// Returns the push settings for the active app type. The backing dictionary is created with
	/// Full and Lite entries on first use, and any other active type, such as Single, gets a fresh
	/// default entry added on demand. The getter therefore always finds a value, but it may add to
	/// the serialized dictionary while doing so.
	/// </summary>
	public PNSSettings PNS {
		get {
			if(_PNSList == null){
				_PNSList = new Dictionary<MageAppType, PNSSettings>() {
					{ MageAppType.Full, new PNSSettings() },
					{ MageAppType.Lite, new PNSSettings() }
				};
			}
			// appInfo is dereferenced without a null check, so the AppInformation section must be
			// present before PNS is read.
			var appType = appInfo.ActiveAppType;
			
			if(!_PNSList.ContainsKey(appType)){
				_PNSList.Add(appType, new PNSSettings());
			}

			return _PNSList[appType];
		}
	} // end PNS

	/// <summary>
	/// Push options for one app type. The two id fields and the in-app alert flag are shown in the
	/// inspector only while enabled is true.
	/// </summary>
	[Serializable]
	public class PNSSettings : BaseObject {

		public bool enabled = false;

		[InspectorShowIf("enabled")]
		public string appId;
		
		[InspectorShowIf("enabled")]
		public string googleProjectNumber;

		[InspectorShowIf("enabled")]
		[InspectorTooltip("Показывать Push сообщения внутри приложения(когда приложение активно)")]
		public bool inAppAlertNotification = false;
	} // end class PNS

	[InspectorMargin(20)]
	[InspectorKeyWidth(0.1f)]
	[InspectorHeader("Push Notification Service (PNS)")]
	[InspectorCategory("ACS")]
	[InspectorOrder(20)]
	[ShowInInspector]
	public Dictionary<MageAppType, PNSSettings> PNSList {
		get {
			if(_PNSList == null){
				_PNSList = new Dictionary<MageAppType, PNSSettings>() {
					{ MageAppType.Full, new PNSSettings() },
					{ MageAppType.Lite, new PNSSettings() }
				};
			}
			return _PNSList;
		}
		set {
			if(value == null){
				if(_PNSList == null){
					_PNSList = new Dictionary<MageAppType, PNSSettings>() {
						{ MageAppType.Full, new PNSSettings() },
						{ MageAppType.Lite, new PNSSettings() }
					};
				}
			}else{
				_PNSList = value;
			}
		}
	}

	/// <summary>
	/// Serialized storage behind both PNS and PNSList. It is hidden here, so the inspector shows it
	/// only through PNSList.
	/// </summary>
	[SerializeField]
	[InspectorHidePrimary]
	[InspectorKeyWidth(0.1f)]
	private Dictionary<MageAppType, PNSSettings> _PNSList;

	[InspectorHidePrimary]
	[SerializeField]
	[InspectorOrder(20.01f)]
	private bool _pnsTestMode = false;
	[InspectorMargin(6)]
	[InspectorOrder(20.02f)]
	[InspectorCategory("ACS")]
	[ShowInInspector]
	public bool PNSTestMode {
		get { return _pnsTestMode; }
		private set { _pnsTestMode = value; }
	}
	#endregion // PNS

	#region AppLinks
	[InspectorHeader("AppLinks для AppDomain активной платформы исполнения")]
	[InspectorKeyWidth(0.1f)]
	[InspectorMargin(20)]
	[InspectorCategory("ACS")]
	[InspectorOrder(20.1)]
	[ShowInInspector]
	public Dictionary<string, AppDomainSettings> ActiveAppDomain {
		get {
			if(_appDomains == null){
				_appDomains = new Dictionary<RuntimePlatform, Dictionary<string, AppDomainSettings>>();
			}

			if(_appDomains.Count < 1){
				_appDomains.Add(RuntimePlatform.Android, new Dictionary<string, AppDomainSettings>());
			}

			return _appDomains.SafeGet(RuntimePlatform.Android, new Dictionary<string, AppDomainSettings>());
		}
		set {
			if(_appDomains == null){
				_appDomains = new Dictionary<RuntimePlatform, Dictionary<string, AppDomainSettings>>();
			}
			if(value != null){
				_appDomains.SafeSet(RuntimePlatform.Android, value);
			}
		}
	}

	[Serializable]
	public class AppLinkSettings : BaseObject {

		public string appId;
	} // end class AppLinkSettings

	/// <summary>
	/// App link ids for one domain, per app type. AppLinks uses the same lazy Full/Lite default and
	/// the same null-ignoring setter as PNSList.
	/// </summary>
	[Serializable]
	public class AppDomainSettings : BaseObject {
		
		[InspectorMargin(20)]
		[InspectorKeyWidth(0.1f)]
		[ShowInInspector]
		[InspectorHeader("Список AppLinks для AppDomain")]
		public Dictionary<MageAppType, AppLinkSettings> AppLinks {
			get {
				if(_appLinks == null){
					_appLinks = new Dictionary<MageAppType, AppLinkSettings>() {
						{ MageAppType.Full, new AppLinkSettings() },
						{ MageAppType.Lite, new AppLinkSettings() }
					};
				}
				return _appLinks;
			}
			set {
				if(value == null){
					if(_appLinks == null){
						_appLinks = new Dictionary<MageAppType, AppLinkSettings>() {
							{ MageAppType.Full, new AppLinkSettings() },
							{ MageAppType.Lite, new AppLinkSettings() }
						};
					}
				}else{
					_appLinks = value;
				}
			}
		}
		// AppLinks
		
		[SerializeField]
		[InspectorHidePrimary]
		[InspectorKeyWidth(0.1f)]
		private Dictionary<MageAppType, AppLinkSettings> _appLinks;
	} // end class AppDomainSettings

	/// <summary>
	/// The outer key is the platform and the inner key is the domain name. Only the Android entry
	/// is reached, through ActiveAppDomain.
	/// </summary>
	[SerializeField]
	[InspectorHidePrimary]
	[InspectorKeyWidth(0.1f)]
	private Dictionary<RuntimePlatform, Dictionary<string, AppDomainSettings>> _appDomains;
	
	#endregion // AppLinks

	[InspectorMargin(20)]
	[ShowInInspector]
	[InspectorHeader("Параметры загружаемого контента (DLC)")]
	[InspectorCategory("DLC")]
	[InspectorOrder(10)]
	public DLCSettings DLC;

	[InspectorMargin(20)]
	[ShowInInspector]
	[InspectorCategory("DLC")]
	[InspectorHeader("Параметры конфигурации cross-promotion (CP)")]
	[InspectorOrder(10.1)]
	public CPSettings CP;

	[InspectorMargin(20)]
	[InspectorCategory("IAP")]
	[InspectorOrder(25f)]
	[ShowInInspector]
	[InspectorHeader("Параметры конфигурации InApp")]
	public IAPSettings IAP;

	[InspectorCategory("Scene")]
	[InspectorMargin(20)]
	[InspectorDivider]
	[ShowInInspector]
	[InspectorHeader("Конфигурация сцен")]
	[InspectorTooltip("Параметры конфигурации сцен")]
	[InspectorOrder(50)]
	public SceneSettings Scene;

	[InspectorMargin(20)]
	[InspectorCategory("UI")]
	[InspectorHeader("Параметры UI: язык, Resources, UIView")]
	[ShowInInspector]
	[InspectorOrder(30)]
	public UISettings UI;

	[InspectorHeader("Параметры Effects: fading")]
	[ShowInInspector]
	[InspectorMargin(20)]
	[InspectorCategory("UI")]
	[InspectorOrder(30.1)]
	public EffectSettings Effect;

	/// <summary>
	/// Loads the settings asset from Resources under subPath on first access and caches it. If
	/// loading throws, the exception is swallowed and a blank in-memory instance from
	/// ScriptableObject.CreateInstance is cached instead. Callers then get default field values
	/// rather than an error.
	/// </summary>
	public static AppSettings Instance {
		get {
			try{
				if(_instance == null){
					_instance = MgCommonUtils.CreateFromResources<AppSettings>(subPath, 
						assetName, ".asset");
				}
			}catch{
				_instance = AppSettings.CreateInstance<AppSettings>();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Content-download options. SuffixContentUri has no setter and returns the class constant, so
	/// it cannot be changed from the inspector or from the asset.
	/// </summary>
	[Serializable]
	public class DLCSettings : BaseObject {
		const string defaultSuffixContentUri	= "http://content.example";
        
        [InspectorOrder(1)]
        [ShowInInspector]
        [InspectorComment(CommentType.None, "Trace in log into Debug mode")]
		public bool trace = false;
		
		[InspectorOrder(2)]
		[ShowInInspector]
		public string SuffixContentUri {
			get { return defaultSuffixContentUri; }
		}
	} // end DLCSettings
		
	/// <summary>
	/// Cross-promotion options. The InspectorOrder values, not the order of declaration, decide the
	/// display order: disable (0.1) is listed first and waitBeforeCompleteImagesLoading (6) last.
	/// </summary>
	[Serializable]
	public class CPSettings : BaseObject {
		[InspectorOrder(1f)]
		[InspectorComment(CommentType.Warning, "TestMode: тестовый режим.")]
		public bool testMode = false;

		[InspectorOrder(3)]
		[InspectorComment("Trace in log into Debug mode(define UNITY_DEBUG)")]
		public bool trace = false;

		[InspectorOrder(5.2)]
		[InspectorComment(CommentType.Warning, "alwaysLandscape: в проекте только префаб для landscape UIView")]
		public bool alwaysLandscape = false;

		[SerializeField]
		[InspectorOrder(5.5)]
		[InspectorHidePrimary]
		Dictionary<MageAppUILang, string> _uriPrefabs;
		[ShowInInspector]
		[InspectorOrder(5.51)]
		public Dictionary<MageAppUILang, string> UriPrefabs {
			get {
				if(_uriPrefabs == null || _uriPrefabs.Count < 1){
					_uriPrefabs = new Dictionary<MageAppUILang, string>() {
						{ MageAppUILang.en, "UI/CPUIViewControl" },
						{ MageAppUILang.ru, "UI/CPUIViewControl" }
					}; 
				}
				
				return _uriPrefabs;
			}
			set {
				_uriPrefabs = value;
			}
		}

		[InspectorComment(CommentType.Warning, "Отключить кросс промоушен")]
		[InspectorOrder(0.1)]
		public bool disable = false;

		[InspectorOrder(2)]
		[InspectorComment(CommentType.None, "!D TestMode: Сброс сохраненных настроек.")]
		[InspectorTooltip("Применяется при testMode == true. Если true то сбрасывает сохраненные настройки!")]
		[InspectorShowIf("testMode")]
		public bool resetActiveUpdate = true;

		[InspectorOrder(4)]
		[InspectorComment(CommentType.None, "Индекс сцены с которой отключается фоновая загрузка контента.")]
		[InspectorTooltip("Индекс сцены с которой отключается фоновая загрузка контента. Если -1, то работает всегда.")]
		public int denyRunUpdateFromLevel = -1;

		[InspectorOrder(5f)]
		public MageAppUIViewMode UIViewMode = MageAppUIViewMode.CrossPromotionView;
		
		[InspectorOrder(6f)]
		[InspectorComment(CommentType.None, "Пауза перед завершением задачи загрузки изображений. (>=0.25 sec)")]
		public float waitBeforeCompleteImagesLoading = 0.25f; // in seconds
	} // end CPSettings
	
	[Serializable]
	public class IAPSettings : BaseObject {

		[InspectorOrder(1)]
		public bool enabled;

		[SerializeField]
		[InspectorHidePrimary]
		[InspectorOrder(3f)]
		Dictionary<MageAppUILang, string> _uriPrefabs;
		[ShowInInspector]
		[InspectorOrder(3.1)]
		[InspectorShowIf("enabled")]
		public Dictionary<MageAppUILang, string> UriPrefabs {
			get {
				if(_uriPrefabs == null || _uriPrefabs.Count < 1){
					_uriPrefabs = new Dictionary<MageAppUILang, string>() {
						{ MageAppUILang.en, "UI/InAppUIViewControl" },
						{ MageAppUILang.ru, "UI/InAppUIViewControl" }
					}; 
				}
				
				return _uriPrefabs;
			}
			set {
				_uriPrefabs = value;
			}
		}

		[InspectorOrder(2f)]
		[InspectorName("UIView Mode")]
		[InspectorShowIf("enabled")]
		public MageAppUIViewMode UIViewMode = MageAppUIViewMode.InAppView;

		[SerializeField]
		[InspectorHidePrimary]
		[InspectorOrder(3f)]
		Dictionary<MageAppUILang, string> _uriGfVPrefabs;
		[InspectorShowIf("isGetFullVersion")]
		[ShowInInspector]
		[InspectorOrder(3.1)]
		public Dictionary<MageAppUILang, string> GetFullVersionUriPrefabs{
			get {
				if(_uriGfVPrefabs == null || _uriGfVPrefabs.Count < 1){
					_uriGfVPrefabs = new Dictionary<MageAppUILang, string>() {
						{ MageAppUILang.en, "UI/GetFullVersionViewControl" },
						{ MageAppUILang.ru, "UI/GetFullVersionViewControl" }
					}; 
				}
				
				return _uriGfVPrefabs;
			}
			set {
				_uriGfVPrefabs = value;
			}
		}

		[InspectorName("Broadcast PlayMaker Events")]
		[InspectorOrder(2.1)]
		public bool broadcastPMEvents = true;
		
		[InspectorOrder(2f)]
		[InspectorShowIf("isGetFullVersion")]
		public MageAppUIViewMode GetFullVersionViewMode = MageAppUIViewMode.BuyFullVersionView;
		
		/// <summary>
		/// InspectorShowIf refers to this member by its string name, so renaming it, or changing
		/// what enabled means, changes which fields the inspector shows.
		/// </summary>
		private bool isGetFullVersion {
			get { return !enabled; }
		}

		[InspectorOrder(5f)]
		public bool trace = false;
		
		[InspectorTooltip("Задержка перед закрытием UIView InApp/GetFullVersion для создания эффектов")]
		[InspectorOrder(4.1)]
		[InspectorRange(0.2f, 2f)]
		public float timeWaitBeforeClose = 0.2f;
		
		[InspectorOrder(6f)]
		[InspectorMargin(12)]
		[InspectorHeader("Отслеживать наличие полной врсии на устройстве")]
		public bool trackFullVersion = true;
	} // end class IAPSettings
	
	[Serializable]
	public class SceneSettings : BaseObject {
		
		[ShowInInspector]
		public int LogoIndex {
			get {
				return 0;
			}
		}
		
		[InspectorMargin(6)]
		[InspectorComment(CommentType.None, "Splash scene (custom Logotype)")]
		public int SplahIndex { get; private set; }

		[ShowInInspector]
		public int MainIndex {
			get {
				return 1;
			}
		}
		
		[ShowInInspector]
		public int ContentIndex {
			get {
				return 2;
			}
		}

		[InspectorMargin(6)]
		[InspectorComment(CommentType.None, "Очистка ресурсов")]
		[InspectorTooltip("Сцена для очистки ресурсов")]
		public int CleanerIndex { get; private set; }
	}
	
	// Параметры UI
	[Serializable]
	public class UISettings : BaseObject {
		/// <summary>
		/// Must equal the number of entries in the default SupportedLang table, which is 12. The
		/// getter rebuilds the table whenever it holds fewer entries, and the setter rejects a
		/// dictionary of any other size.
		/// </summary>
		const int LangCount						= 12;
		const string defaultUrlSupport 			= "http://home.example/";
		const string defaultUrlHome 			= "http://home.example/";

		[InspectorComment(CommentType.None, "Screen SleepTimeout.NeverSleep = -1 or SleepTimeout.SystemSetting = -2")]
		public int sleepTimeout = SleepTimeout.NeverSleep;

		[InspectorHidePrimary, SerializeField]
		Dictionary<MageAppUILang, bool> _supportedLang;

		[InspectorShowIf("_isMultiLang")]
		[ShowInInspector]
		public Dictionary<MageAppUILang, bool> SupportedLang {
			get {
				if(_supportedLang == null || _supportedLang.Count < LangCount){
					if(_supportedLang != null){
						// Clear empties the old dictionary object, so any caller still holding
						// that reference also sees it empty.
						_supportedLang.Clear();
					}
					_supportedLang = new Dictionary<MageAppUILang, bool>() {
						{ MageAppUILang.none, false },
						{ MageAppUILang.en, true },
						{ MageAppUILang.ru, true },
						{ MageAppUILang.jp, false },
						{ MageAppUILang.fr, false },
						{ MageAppUILang.sp, false },
						{ MageAppUILang.it, false },
						{ MageAppUILang.pt, false },
						{ MageAppUILang.de, false },
						{ MageAppUILang.cn, false },
						{ MageAppUILang.kr, false },
						{ MageAppUILang.tr, false }
					};
				}
				
				return _supportedLang;
			}
			set {
				// An assignment that is null or of the wrong size is dropped silently, and the
				// previous table stays.
				if(value != null && value.Count == LangCount){
					_supportedLang = value;
				}
			}
		}

		[SerializeField]
		[InspectorHidePrimary]
		bool _isMultiLang = true;
		[ShowInInspector]
		[InspectorComment(CommentType.None, "!R")]
		public bool IsMultiLang {
			get { 
				return _isMultiLang; 
			}
			private set { 
				_isMultiLang = value; 
			}
		}

		[SerializeField]
		[InspectorHidePrimary]
		MageAppUILang _defaultLang = MageAppUILang.en;
		[ShowInInspector]
		[InspectorComment(CommentType.None, "!R")]
		public MageAppUILang DefaultLang {
			get { 
				return _defaultLang; 
			}
			private set { 
				if(value == MageAppUILang.cn || value == MageAppUILang.en){
					_defaultLang = value; 
				}else{
					Debug.LogError("AppSettings:DefaultLang: '".AddTime() + value + "' no suppoerted value!");
				}
			}
		}// DefaultLang

		string _defaultLangStr = string.Empty;
		/// <summary>
		/// Enum name of DefaultLang, cached on the first read and not refreshed afterwards, so a
		/// later change to DefaultLang is not reflected. If DefaultLang holds a value with no enum
		/// name, GetName returns null, which counts as empty, so the lookup repeats on every read.
		/// </summary>
		public string DefaultLangStr {
			get {
				if(string.IsNullOrEmpty(_defaultLangStr)){
					_defaultLangStr = System.Enum.GetName(typeof(MageAppUILang), DefaultLang);
				}

				return _defaultLangStr;
			}
		} // DefaultLangStr

		[NonSerialized]
		string _clickName = "SingleClick";
		[InspectorMargin(12)]
		[ShowInInspector]
		[InspectorComment(CommentType.None, "Сайт: домашняя страница")]
		public string UrlHome {
			get { return defaultUrlHome; }
		}

		[ShowInInspector]
		[InspectorComment(CommentType.None, "Сайт: страница поддержки")]
		public string UrlSupport {
			get { return defaultUrlSupport; }
		}

		[ShowInInspector]
		[InspectorComment(CommentType.None, "Путь к текстовым assets в Resources")]
		public string UriTexts {
			get { return "UI/Texts/"; }
		}

		[ShowInInspector]
		[InspectorComment(CommentType.None, "Путь к текстурам в Resources")]
		public string UriTextures {
			get { return "UI/Textures/"; }
		}

		[ShowInInspector, InspectorComment(CommentType.None, "Путь к звуковым эффектам в Resources")]
		public string UriSounds {
			get { return "UI/Sounds/"; }
		}

		[InspectorComment(CommentType.None, "Имя аудиофайла клика")]
		[ShowInInspector]
		public string ClickName {			
			get { return _clickName; }
			private set { 
				if(!string.IsNullOrEmpty(value)){
					_clickName = value;
				}else{
					_clickName = "SingleClick";
				}
			}
		}

		[ShowInInspector]
		public string UriClick {			
			// Joins the sounds folder and the clip name. For example, "UI/Sounds/" + "SingleClick"
			// gives "UI/Sounds/SingleClick", a Resources path with no file extension.
			get { return UriSounds + ClickName; }
		}
	} // end class UISettings
	
	[Serializable]
	public class EffectSettings : BaseObject {

		[InspectorTooltip("Параметры по умолчанию для ScreenFading")]
		public Mage.Effects.FadingParams fading;
	} // end class EffectSettings
	
	#region AppInformation
	
	[InspectorHeader("Параметры Application")]
	[InspectorOrder(1f)]
	[InspectorCategory("Main")]
	[InspectorMargin(16)]
	[ShowInInspector]
	public AppInformation appInfo;

	[Serializable]
	public class AppInformation : BaseObject {
		
		const string defaultPrefixBundleId 				= "com.example";
		const string defaultCompanyName 				= "SAMPLE STUDIO";
		const string defaultProductName 				= "dummy";
		[InspectorOrder(1.1)]
		[InspectorHidePrimary]
		[SerializeField]
		Dictionary<MageAppType, string> _productNames;
		[InspectorOrder(1.1)]
		[ShowInInspector]
		public string CompanyName {
			get { return defaultCompanyName; }
		}
		[InspectorHidePrimary]
		[InspectorOrder(1.3)]
		[SerializeField]
		Dictionary<MageAppType, string> _bundleVersions;

		[InspectorOrder(2.1)]
		[InspectorHidePrimary]
		[SerializeField]
		MageAppCategory _productCategory;
		
		[InspectorOrder(3.1)]
		[InspectorHidePrimary]
		[SerializeField]
		Dictionary<MageAppType, string> _appIds;
		
		[InspectorOrder(3.3)]
		[InspectorHidePrimary]
		[SerializeField]
		Dictionary<MageAppType, string> _shortBundleIds;

		[InspectorOrder(3.35)]
		[InspectorHidePrimary]
		[SerializeField]
		Dictionary<RuntimePlatform, string> _prefixBundleId;

		[InspectorOrder(1.11)]
		[ShowInInspector]
		public string ProductName {
			get {
				if(_productNames == null){
					_productNames = new Dictionary<MageAppType, string>();
				}
				
				// Passes defaultProductName as the fallback for the active type. The setter writes
				// under the active type, so the same inspector field edits a different entry after
				// ActiveAppType changes.
				return _productNames.SafeGet(_activeAppType, defaultProductName);
			}
			set {
				if(_productNames == null){
					_productNames = new Dictionary<MageAppType, string>();
				}
				_productNames.SafeSet(_activeAppType, value);
			}
		} // end ProductName

		[InspectorOrder(0.1)]
		[SerializeField]
		[InspectorHidePrimary]
		MageAppType _activeAppType = MageAppType.Full;
		[ShowInInspector]
		[InspectorOrder(1.21)]
		[InspectorMargin(12)]
		public MageAppType ActiveAppType {
			get {
				return _activeAppType;
			}
			set {
				_activeAppType = value;
			}
		} // end ActiveAppType

		public string ActiveAppTypeStr {
			get {
				return System.Enum.GetName(typeof(MageAppType), _activeAppType);
			}
		}

		Version GetVersion(string ver) {
			Version version = new Version(1,0,0,1);

			if(Regex.IsMatch(ver, bundleVersionPattern)){
				var match = Regex.Match(ver, bundleVersionPattern);
				try{
					Version parsed = new Version(match.Groups[0].Value);

					int major = parsed.Major < 0 ? 1 : parsed.Major;
					int minor = parsed.Minor < 0 ? 0 : parsed.Minor;
					int build = parsed.Build < 0 ? 0 : parsed.Build;
					int revision = parsed.Revision < 0 ? 0 : parsed.Revision;
					
					version = new Version(major, minor, build, revision);
				}catch{
					
				}
			}
			return version;
		}

		int GetBundleCode(Version version){
			return 1000 * (1000 * version.Major + 100 * version.Minor + version.Build) + version.Revision;
		}

		[ShowInInspector]
		[InspectorOrder(1.31)]
		public string BundleVersion {
			get {
				if(_bundleVersions == null){
					_bundleVersions = new Dictionary<MageAppType, string>();
				}

				return _bundleVersions.SafeGet(_activeAppType, "1.0.0.0");
			}
			private set {
				if(_bundleVersions == null){
					_bundleVersions = new Dictionary<MageAppType, string>();
				}
				_bundleVersions.SafeSet(_activeAppType, value);

				GetVersion(value);
			}
		} // end BundleVersion
		
		/// <summary>
		/// Public route to the private BundleVersion setter; it writes under the currently active
		/// app type.
		/// </summary>
		public void UpdateBuildVersion(string newVersion, bool updatePlayerSetings = true){
			BundleVersion = newVersion;
		} // end UpdateBuildVersion
		
		[ShowInInspector]
		[InspectorOrder(2.11)]
		[InspectorMargin(12)]
		[InspectorDivider]
		public MageAppCategory ProductCategory {
			get {
				return _productCategory;
			}
			set {
				_productCategory = value;
			}
		} // end ProductCategory

		[InspectorMargin(12)]
		[InspectorHeader("Application ID:")]
		[InspectorTooltip("App ID приложения используется при поиске в AppStore, etc.")]
		[InspectorIndent]
		[InspectorOrder(3.11)]
		[InspectorDivider]
		[ShowInInspector]
		public string AppId {
			// Derived from BundleIdentifier for the active type. For example, prefix "com.a" with
			// short id "game" gives "com.a.game".
			get {
				return BundleIdentifier;
			}
			private set {
				if(_appIds == null){
					_appIds = new Dictionary<MageAppType, string>();
				}
				_appIds.SafeSet(_activeAppType, value);
			}
		} // end AppId

		public string AppUrlScheme {
			get {
				return AppId;
			}
		} // end AppUrlScheme

		[InspectorMargin(12)]
		[InspectorOrder(3.2)]
		[ShowInInspector]
		[InspectorComment(CommentType.Warning, "App ID полной версии приложения!")]
		[InspectorTooltip("Используется в Lite версии: GetFullVersion, etc.!")]
		[InspectorIndent]
		public string FullVersionAppId {
			get {
				return ActiveAppType == MageAppType.Single ? 
					GetBundleIdentifier(MageAppType.Single): 
					GetBundleIdentifier(MageAppType.Full);
			}
			private set {
			}
		} // end FullVersionAppId

		[InspectorComment(CommentType.Warning, "App ID лайт версии приложения!")]
		[InspectorOrder(3.21)]
		[InspectorIndent]
		[InspectorMargin(12)]
		[ShowInInspector]
		public string LiteVersionAppId {
			// Follows the same rule as FullVersionAppId: Single resolves to itself, and every
			// other type resolves to the Lite entry.
			get {
				return ActiveAppType == MageAppType.Single ? 
					GetBundleIdentifier(MageAppType.Single): 
					GetBundleIdentifier(MageAppType.Lite);
			}
			private set {
			}
		} // end LiteVersionAppId

		public string GetFullVersionUri() {
			return "http://home.example/";
		} // end GetFullVersionUri

		public string GetUriInStore(string appId = null) {
			if(string.IsNullOrEmpty(appId)){
				appId = AppId;				
			}
			
			return "http://home.example/";
		} // end GetUriInStore

		string _fullVersionAppUrlScheme = string.Empty;
		[NotSerialized]
		public string FullVersionAppUrlScheme {
			get {
				if(string.IsNullOrEmpty(_fullVersionAppUrlScheme)){
					_fullVersionAppUrlScheme = FullVersionAppId;
				}
				return _fullVersionAppUrlScheme;
			}
		} // end FullVersionAppUrlScheme

		public string GetFullVersionAppUrl() {
			return FullVersionAppUrlScheme;
		} // end GetFullVersionAppUrl
			
		public string GetAppsDevUri() {
			return "http://home.example/";
		} // end GetAppsDevUri

		[InspectorDivider]
		[InspectorOrder(3.31)]
		[InspectorMargin(8)]
		[ShowInInspector]
		public string ShortBundleId {
			get {
				if(_shortBundleIds == null){
					_shortBundleIds = new Dictionary<MageAppType, string>();
				}
				
				return _shortBundleIds.SafeGet(_activeAppType, defaultProductName);
			}
			private set {
				if(_shortBundleIds == null){
					_shortBundleIds = new Dictionary<MageAppType, string>();
				}
				_shortBundleIds.SafeSet(_activeAppType, value);
			}
		} // end ShortBundleId
		/// <summary>
		/// Mirrors FullVersionAppId at the short-id level. Single reads its own entry and any other
		/// type reads the Full entry, with defaultProductName as the fallback argument.
		/// </summary>
		public string FullVersionShortBundleId {
			get {
				if(_shortBundleIds == null){
					_shortBundleIds = new Dictionary<MageAppType, string>();
				}
				
				if(_activeAppType == MageAppType.Single){
					return _shortBundleIds.SafeGet(_activeAppType, defaultProductName);
				}else {
					return _shortBundleIds.SafeGet(MageAppType.Full, defaultProductName);
				}
			}
		} // end FullVersionShortBundleId
		public string LiteVersionShortBundleId {
			get {
				if(_shortBundleIds == null){
					_shortBundleIds = new Dictionary<MageAppType, string>();
				}
				
				return _shortBundleIds.SafeGet(MageAppType.Lite, defaultProductName);
			}
		} // end LiteVersionShortBundleId

		/// <summary>
		/// Compares the given id with the Lite, Full and Single short ids in that order and returns
		/// true on the first equal string. Each comparison is ordinal string equality.
		/// </summary>
		public bool IsCurrentAppProduct(string shortBundleId) {
			if(_shortBundleIds == null){
				_shortBundleIds = new Dictionary<MageAppType, string>();
			}

			string appShortBundleId = _shortBundleIds.SafeGet(MageAppType.Lite, defaultProductName);
			if(appShortBundleId == shortBundleId){ return true; }

			appShortBundleId = _shortBundleIds.SafeGet(MageAppType.Full, defaultProductName);
			if(appShortBundleId == shortBundleId){ return true; }
			
			appShortBundleId = _shortBundleIds.SafeGet(MageAppType.Single, defaultProductName);
			if(appShortBundleId == shortBundleId){ return true; }

			return false;
		}

		[ShowInInspector]
		[InspectorOrder(3.351)]
		public Dictionary<RuntimePlatform, string> prefixBundleId {
			get {
				if(_prefixBundleId == null){
					_prefixBundleId = new Dictionary<RuntimePlatform, string>();
				}

				if(_prefixBundleId.Count < 1){
					_prefixBundleId = new Dictionary<RuntimePlatform, string>() {
						{ RuntimePlatform.Android, defaultPrefixBundleId }
					};
				}

				return _prefixBundleId;
			}
			private set {
				_prefixBundleId = value;
			}
		} // end prefixBundleId

		/// <summary>
		/// Tries the running platform, then Android, then the default constant. For example, in the
		/// editor with only an Android entry stored, Application.platform is an editor value, so
		/// the Android prefix is returned.
		/// </summary>
		public string GetSafePrefixBundleId() {
			RuntimePlatform platform = Application.platform;
			// Reading the prefixBundleId property first makes sure _prefixBundleId exists, and the
			// lines after it read the field directly. Without that first read, the field could
			// still be null.
			if(prefixBundleId.ContainsKey(platform)){
				return _prefixBundleId[platform];
			}else if(_prefixBundleId.ContainsKey(RuntimePlatform.Android)){
				return _prefixBundleId[RuntimePlatform.Android];
			}
			return defaultPrefixBundleId;
		} // end GetSafePrefixBundleId

		public string GetSafeLowerPrefixBundleId() {
			return GetSafePrefixBundleId().ToLowerInvariant();
		} // end GetSafeLowerPrefixBundleId

		[InspectorOrder(3.4)]
		[InspectorIndent]
		[ShowInInspector]
		[InspectorMargin(12)]
		[InspectorDivider]
		[InspectorHeader("Application Bundle Identifier:")]
		[InspectorTooltip("!C BundleIdentifier = GetSafePrefixBundleId() + ShortBundleId")]
		public string BundleIdentifier {
			get {
				var appId = ShortBundleId;
				
				if(string.IsNullOrEmpty(appId)){
					appId = GetSafePrefixBundleId() + ".*";
				}else{
					appId = GetSafePrefixBundleId() + "." + appId;
				}
				
				return appId;
			}
		} // end BundleIdentifier

		/// <summary>
		/// Builds the identifier the same way as BundleIdentifier, but for any app type, and it
		/// passes string.Empty as the fallback instead of defaultProductName. When _shortBundleIds
		/// is null, it returns the wildcard form without creating the dictionary.
		/// </summary>
		public string GetBundleIdentifier(MageAppType appType){
			if(_shortBundleIds != null){
				string shortBundleId = _shortBundleIds.SafeGet(appType, string.Empty);

				if(string.IsNullOrEmpty(shortBundleId)){
					return GetSafePrefixBundleId() + ".*";
				}else{
					return GetSafePrefixBundleId() + "." + shortBundleId;
				}
			}
			
			return GetSafePrefixBundleId() + ".*";
		} // end GetBundleIdentifier

		#region APK Expansion
		[SerializeField]
		[InspectorHidePrimary]
		Dictionary<MageAppType, bool> _splitBinary;
		[InspectorShowIf("isAndroid")]
		[InspectorHeader("APK Expansion")]
		[InspectorMargin(10)]
		[InspectorOrder(7.2)]
		[ShowInInspector]
		public bool SplitApplicationBinary {
			get {
				if(_splitBinary == null){
					_splitBinary = new Dictionary<MageAppType, bool>(){
						{ MageAppType.Full, false },
						{ MageAppType.Lite, false },
						{ MageAppType.Single, false }
					};
				}

				return _splitBinary.SafeGet(_activeAppType, false);
			}
			set {
				if(_splitBinary == null){
					_splitBinary = new Dictionary<MageAppType, bool>(){
						{ MageAppType.Full, false },
						{ MageAppType.Lite, false },
						{ MageAppType.Single, false }
					};
				}
				_splitBinary.SafeSet(_activeAppType, value);
			}
		} // end SplitApplicationBinary

		public bool isAndroid {
			get {
				return true;
			}
		} // end isAndroid

		public bool isAndroidOBB {
			get {
				return false;
			}
		} // end isAndroidOBB

		[SerializeField]
		[InspectorHidePrimary]
		Dictionary<MageAppType, bool> _usePatchOBB;
		[InspectorShowIf("isAndroidOBB")]
		[ShowInInspector]
		[InspectorOrder(7.21)]
		public bool usePatchOBB {
			get {
				if(_usePatchOBB == null){
					_usePatchOBB = new Dictionary<MageAppType, bool>(){
						{ MageAppType.Full, false },
						{ MageAppType.Lite, false },
						{ MageAppType.Single, false }
					};
				}

				bool usePatch = _usePatchOBB.SafeGet(_activeAppType, false);

				return usePatch && SplitApplicationBinary;
			}
			set {
				if(_usePatchOBB == null){
					_usePatchOBB = new Dictionary<MageAppType, bool>(){
						{ MageAppType.Full, false },
						{ MageAppType.Lite, false },
						{ MageAppType.Single, false }
					};
				}
				
				_usePatchOBB.SafeSet(_activeAppType, value);
			}
		} // end usePatchOBB
		
		/// <summary>
		/// Магазин распространения
		/// </summary>
		[InspectorOrder(7f)]
		[InspectorMargin(12)]
		[InspectorDivider]
		[InspectorShowIf("isAndroid")]
		[ShowInInspector]
		[InspectorHeader("Android settings")]
		[InspectorComment(CommentType.Info, "Магазин распространения:")]
		public MageAppAndroidStore androidStore;
		#endregion APK Expansion
		
		[SerializeField]
		[InspectorHidePrimary]
		[InspectorOrder(5f)]
		bool _disableAnalytics = true;
		[ShowInInspector]
		[InspectorOrder(5.01)]
		[InspectorDivider]
		[InspectorHeader("Unity Analytics 5.2+")]
		[InspectorComment(CommentType.Info, "Отключение Unity Analytics")]
		[InspectorMargin(12)]
		public bool DisableAnalytics {
			get { return _disableAnalytics; }
			set { _disableAnalytics = value; }
		}
	} // end class AppInformation

	#endregion AppInformation

	#region AppNotifications	
	[InspectorOrder(20.2)]
	[InspectorCategory("ACS")]
	[ShowInInspector]
	[InspectorTooltip("При выходе из фона обновлять статус AppLinks")]
	public bool refreshAppLinksInResume = true;
	
	[InspectorOrder(48.02)]
	[InspectorCategory("Main")]
	[ShowInInspector]
	[InspectorMargin(16)]
	[InspectorDivider]
	[InspectorTooltip("для поддержки старых проектов без мультитач")]
	[InspectorHeader("Multi Touch")]
	public bool useInputMT {
		get { return _useInputMT; }
		private set { _useInputMT = value; }
	}
	[SerializeField]
	[InspectorHidePrimary]
	[InspectorOrder(48.01)]
	bool _useInputMT = false;

	[InspectorOrder(49f)]
	[InspectorCategory("Main")]
	[InspectorCategory("ACS")]
	[InspectorCategory("DLC")]
	[InspectorDivider]
	[ShowInInspector]
	[InspectorMargin(16)]
	[InspectorHeader("Active Runtime Platform")]
	public RuntimePlatform ActivePlatform {
		get { 
			return RuntimePlatform.Android; 
		}
	}
	#endregion AppNotifications
}
