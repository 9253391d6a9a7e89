using System;

namespace ZBCommonControls
{
	/// <summary>
	/// How a GradientInfo fills its rectangle. Flat also tells the controls to leave out the
	/// one-pixel shadow ring around the face.
	/// </summary>
	public enum GradientStyle
	{
		Normal,
		Flat,
		Glass,
		None,
		Middle
	}

	/// <summary>
	/// Enumerations shared by the controls.
	/// </summary>
	public static class Enums
	{
		/// <summary>
		/// The side of a Group that holds its header strip; None draws no header.
		/// </summary>
		public enum HeaderPosition
		{
			Top,
			Bottom,
			Left,
			Right,
			None
		}
	}

	/// <summary>
	/// The characters that a ZBTextBox accepts.
	/// </summary>
	public enum TypeAllowed
	{
		Alphanumeric,
		IntegerOnly,
		Decimal,
		FileName
	}

	/// <summary>
	/// The decimal separator of a ZBTextBox, as its character.
	/// </summary>
	public enum DecimalCharacter
	{
		Comma = ',',
		Point = '.'
	}
}
