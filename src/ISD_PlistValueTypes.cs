/// <summary>
/// Kinds of plist value: scalars, arrays and dictionaries.
/// </summary>
public enum ISD_PlistValueTypes {
	String,
	Integer,
	Float,
	Boolean,
	Array,
	Dictionary
}
