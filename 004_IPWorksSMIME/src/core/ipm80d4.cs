namespace nsoftware.core
{

/// <summary>
/// Implemented by the public data types for the designer's serialization.
/// </summary>
internal interface ipm80d4
{
	string[] GetDescriptiveProps();

	bool GetShouldSerialize();
}

}
