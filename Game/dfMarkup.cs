public enum dfMarkupTokenType
{
	Invalid,
	Text,
	Whitespace,
	Newline,
	StartTag,
	EndTag
}

public enum dfMarkupTextAlign
{
	Left,
	Right,
	Center,
	Justify
}

public enum dfMarkupVerticalAlign
{

	Baseline,

	Top,

	Middle,

	Bottom,

	None // Not in HTML spec, used to indicate that no value was set

}

/// <summary>
/// Lower-case names follow the CSS display keywords.
/// </summary>
public enum dfMarkupDisplayType
{

	inline,

	block,

	listItem,

	inlineBlock,

	table,

	inlineTable,

	tableRowGroup,

	tableHeaderGroup,

	tableFooterGroup,

	tableRow,

	tableColumnGroup,

	tableColumn,

	tableCell,

	tableCaption,

	none,

	inherit

}

/// <summary>
/// Mirrors the CSS text-decoration keywords.
/// </summary>
public enum dfMarkupTextDecoration
{

	None,

	Underline,

	Overline,

	LineThrough

}
