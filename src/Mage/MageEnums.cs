/*
 * The app's enums. MageAppUIViewMode is a flags set whose power-of-two values can be combined,
 * with Normal meaning none is set.
 */
using System;

[Flags]
public enum MageAppUIViewMode
{
	Normal = 0,
	CrossPromotionView = 1,
	InAppView = 2,
	BuyFullVersionView = 4
}

public enum MageAppType
{
	Full,
	Lite,
	Single
}

public enum MageAppUILang
{
	none,
	en,
	ru,
	jp,
	fr,
	sp,
	it,
	pt,
	de,
	cn,
	kr,
	tr
}

public enum MageAppCategory
{
}

public enum MageAppAndroidStore
{
}

public enum CPStampAction
{
	Show
}

public enum UAnalParameters
{
}
