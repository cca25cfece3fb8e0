/// <summary>
/// Base for a message table: text lookup by index, load status and teardown.
/// </summary>
public abstract class ILanguage
{
	public string category;
	public string filename;
	public abstract string get (string index);
	public abstract bool isLoaded ();
	public abstract void Destroy();
	protected ILanguage () {}
}
