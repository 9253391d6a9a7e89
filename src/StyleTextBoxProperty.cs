using System;
using System.ComponentModel;

namespace ZBCommonControls
{
	/// <summary>
	/// Style of a ZBTextBox: the same border, face, font and text colour as a ComboBox's style.
	/// </summary>
	[TypeConverter(typeof(StyleConverter)), Serializable]
	public class StyleTextBoxProperty : StyleDropDownProperty
	{
	}
}
