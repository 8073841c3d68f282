namespace CYRINO.Health.Core.Resources
{
	/// <summary>
	/// Names the fonts callers can request: System and RobotoSlab weights, generic styles such as
	/// Bold and Italic, named families, and Primary and Secondary. Values follow declaration order.
	/// </summary>
	public enum FontType
	{
		System_Bold,
		System_Regular,
		System_Light,
		System_Heavy,
		RobotoSlab_Bold,
		RobotoSlab_Light,
		RobotoSlab_Regular,
		RobotoSlab_Thin,
		System_Medium,
		Regular,
		Light,
		Bold,
		Italic,
		Black,
		Medium,
		Thin,
		MediumItalic,
		BoldItalic,
		Museo300,
		Museo700,
		NEVIS,
		GraphikMedium,
		HelveticaNeueRegular,
		Primary,
		Secondary
	}
}
