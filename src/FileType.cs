/*
 * Names two file formats, xml and txt; xml is the zero default.
 */
using Facebook.MiniJSON;


public enum FileType
{	
	xml,
	txt
}
