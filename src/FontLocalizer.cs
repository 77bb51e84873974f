/*
 * Chooses font and material assets by application language. A singleton set in Awake holds two
 * fonts and their outline, shadow and smooth materials, and static getters switch on
 * Localizer.GetApplicationSystemLanguage() to pick a set. Japanese, Korean and Chinese get the
 * MING_LIU set, and every other language, listed or not, gets the DIMBO set. The getters read the
 * instance field, so an Awake must run first, or they dereference null.
 */
using UnityEngine;

/// <summary>
/// Selects which of a font's two outline materials getOutline returns.
/// </summary>
public enum FontOutlineColor{Black, White}


public class FontLocalizer : MonoBehaviour
{
	public static FontLocalizer instance = null;
	
	public CCFont DIMBO;
	public CCFont MING_LIU;
	
	public Material DIMBO_OUTLINE_BLACK;
	public Material DIMBO_OUTLINE_WHITE;
	public Material DIMBO_SHADOW_BLACK;
	public Material DIMBO_SMOOTH;
	
	public Material MING_LIU_OUTLINE_BLACK;
	public Material MING_LIU_OUTLINE_WHITE;
	public Material MING_LIU_SHADOW_BLACK;
	public Material MING_LIU_SMOOTH;
	
	//=== funcs ===
	
	void Awake()
	{
		// A second FontLocalizer prints a warning and returns. instance keeps pointing at the
		// first one, and the second's assigned assets are never used.
		if (instance) 
		{
			print("Only one instance of the FontLocalizer script in a scene is allowed");
			return;
		}
		instance = this;
	}
	
	/// <summary>
	/// The nine listed languages return the same font as the default branch, so only the three East
	/// Asian cases change the result. Catalan, for example, gets DIMBO.
	/// </summary>
	public static CCFont getFont()
	{	

		switch(Localizer.GetApplicationSystemLanguage())
		{
		case SystemLanguage.Italian:
		case SystemLanguage.Portuguese:
		case SystemLanguage.Russian:
		case SystemLanguage.English:
		case SystemLanguage.French:
		case SystemLanguage.German:	
		case SystemLanguage.Spanish:
		case SystemLanguage.Turkish:
		case SystemLanguage.Bulgarian:
			return instance.DIMBO;
		case SystemLanguage.Japanese:
		case SystemLanguage.Korean:
		case SystemLanguage.Chinese:
			return instance.MING_LIU;
		default:
			return instance.DIMBO;
		}
	}
	
	public static Material getOutline(FontOutlineColor outlineColor)
	{
		switch(Localizer.GetApplicationSystemLanguage())
		{
		case SystemLanguage.Italian:
		case SystemLanguage.Portuguese:
		case SystemLanguage.Russian:
		case SystemLanguage.English:
		case SystemLanguage.French:
		case SystemLanguage.German:	
		case SystemLanguage.Spanish:
		case SystemLanguage.Turkish:
		case SystemLanguage.Bulgarian:
			// The inner default is reached only for a FontOutlineColor outside Black and White,
			// such as a cast integer, and it falls back to black.
			switch(outlineColor)
			{
			case FontOutlineColor.Black:
				return instance.DIMBO_OUTLINE_BLACK;
			case FontOutlineColor.White:
				return instance.DIMBO_OUTLINE_WHITE;
			default:
				return instance.DIMBO_OUTLINE_BLACK;
			}			
		case SystemLanguage.Japanese:
		case SystemLanguage.Korean:
		case SystemLanguage.Chinese:
			switch(outlineColor)
			{
			case FontOutlineColor.Black:
				return instance.MING_LIU_OUTLINE_BLACK;
			case FontOutlineColor.White:
				return instance.MING_LIU_OUTLINE_WHITE;
			default:
				return instance.MING_LIU_OUTLINE_BLACK;
			}
		// Catalan is named here but shares the default branch, giving the same materials as any
		// unlisted language.
		case SystemLanguage.Catalan:
		default:
			switch(outlineColor)
			{
			case FontOutlineColor.Black:
				return instance.DIMBO_OUTLINE_BLACK;
			case FontOutlineColor.White:
				return instance.DIMBO_OUTLINE_WHITE;
			default:
				return instance.DIMBO_OUTLINE_BLACK;
			}
		}		
	}
	
	/// <summary>
	/// Each font has only a black shadow material, so the language alone picks the result.
	/// </summary>
	public static Material getShadow()
	{
		switch(Localizer.GetApplicationSystemLanguage())
		{
		case SystemLanguage.Italian:
		case SystemLanguage.Portuguese:
		case SystemLanguage.Russian:
		case SystemLanguage.English:
		case SystemLanguage.French:
		case SystemLanguage.German:	
		case SystemLanguage.Spanish:
		case SystemLanguage.Turkish:
		case SystemLanguage.Bulgarian:
			return instance.DIMBO_SHADOW_BLACK;
		case SystemLanguage.Japanese:
		case SystemLanguage.Korean:
		case SystemLanguage.Chinese:
			return instance.MING_LIU_SHADOW_BLACK;
		default:
			return instance.DIMBO_SHADOW_BLACK;
		}
	}
	
	public static Material getSmooth()
	{
		switch(Localizer.GetApplicationSystemLanguage())
		{
		case SystemLanguage.Italian:
		case SystemLanguage.Portuguese:
		case SystemLanguage.Russian:
		case SystemLanguage.English:
		case SystemLanguage.French:
		case SystemLanguage.German:	
		case SystemLanguage.Spanish:
		case SystemLanguage.Turkish:
		case SystemLanguage.Bulgarian:
			return instance.DIMBO_SMOOTH;
		case SystemLanguage.Japanese:
		case SystemLanguage.Korean:
		case SystemLanguage.Chinese:
			return instance.MING_LIU_SMOOTH;
		default:
			return instance.DIMBO_SMOOTH;
		}
	}
}
