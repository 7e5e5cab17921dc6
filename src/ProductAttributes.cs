using System;

//Compile-time constants that will be copy/pasted to each assembly that includes this file, in order to identify things like the product name, version, etc
//constants should really all be caps, but since all instructions pop up differently we just use cameling

internal class ProductAttributes
{
	public ProductAttributes(){}

	/// <summary>
	/// HtmlHelp appends sProductVersion to this path to form the registry subkey it reads help
	/// settings from, so it must end with a backslash.
	/// </summary>
	public const string sRegistrySettingLocation = "Software\\Belnelia\\Aspen Utilities\\"; //Registry setting location for each product family

	/// <summary>
	/// Also used as the registry subkey name and printed in the log header, so changing it moves
	/// where help settings are looked up.
	/// </summary>
	public const string sProductVersion = "38.0";	//Actually a build version number.  External Version corresponds to a Major.Minor version number, 
																			// but Software just doesn't seem to work out that way.
	public const string ExternalVersion = "V12";	//These are manually set.
	//Product configuration variables will be used to determine whether to include the feature in a given product
	public static bool bProductIsAUP = true;
	/// <summary>
	/// Only bProductIsAUP is read here; it picks the product name in the log header.
	/// </summary>
	public static bool bProductIsECM = false;
}
