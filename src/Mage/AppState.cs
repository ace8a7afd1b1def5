/// <summary>
/// Holds app-wide UI state on a singleton that is created on first use: the widget lock that
/// ButtonWidget checks, the view-mode flags, the parental gate and the current language. The
/// language is read from AppSettings' default whenever it is null or empty, so setting it to an
/// empty string restores the default.
/// </summary>
public class AppState : GlobalSingletonBehaviourStd<AppState>
{
	public static class EventTypes
	{
		public const string closeUIView = "closeUIView";
		public const string showUIView = "showUIView";
		public const string beforeCreateUIView = "beforeCreateUIView";
		public const string cancelCreateUIView = "cancelCreateUIView";
		public const string cpStampAction = "cpStampAction";
	}

	public bool lockWidgets;
	public MageAppUIViewMode UIViewMode = MageAppUIViewMode.Normal;
	public MgParentalGate parentalGateSvc = new MgParentalGate();

	private string _currentLangStr;

	/// <summary>
	/// The current UI language's name, starting from the settings' default language.
	/// </summary>
	public string CurrentLangStr
	{
		get
		{
			if (string.IsNullOrEmpty(_currentLangStr))
			{
				_currentLangStr = AppSettings.Instance.UI.DefaultLangStr;
			}
			return _currentLangStr;
		}
		set { _currentLangStr = value; }
	}
}
