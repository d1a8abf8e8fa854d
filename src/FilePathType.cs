/// <summary>
/// Chooses among three base path kinds; dataPath is the zero default.
/// </summary>
public enum FilePathType
{
	dataPath,
	persistantDataPath,
	streamingAssetsPath
}
