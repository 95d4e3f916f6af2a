namespace nsoftware.core
{

/// <summary>
/// What the HTML parser (ipm80f5) hands to its owner: text (entities as marker characters 1 to 5), raw text of
/// SCRIPT and STYLE, entity lookup, start and end tags (attributes in the parser's y), processing instructions,
/// comments, CDATA or conditional sections, declarations.
/// </summary>
internal interface ipm80bv
{

	void cl(byte[] data);

	void co(string text);

	void cp(string entity, string[] result);

	void cq(string tagText, string tag, string tagName, bool isEmpty);

	void cr(string tagText, string tag, string tagName, bool isEmpty);

	void cs(string text);

	void ct(string text);

	void cu(string text, string content);

	void cv(string text);

}

}
