/// <summary>
/// Two file kinds: Javascript is 0 and CSharp is 1.
/// </summary>
public enum EnumerationFileType
{
    Javascript,
    CSharp
}
