/// <summary>
/// Screen positions for a notice, with Unspecified as the zero default value.
/// </summary>
public enum NoticeAppearanceLocation
{
	Unspecified = 0,
	TopLeft = 1,
	TopCenter = 2,
	TopRight = 3,
	BottomLeft = 4,
	BottomCenter = 5,
	BottomRight = 6,
	CenterLeft = 7,
	CenterRight = 8,
	Centered = 9,
}
