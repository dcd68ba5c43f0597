/// <summary>
/// Contract for components that show a message and request an app review.
/// </summary>
public interface TJAPPInterface:TJInterface
{
	void ShowMessage (TJAPPParam param);
	
	void ReviewApp (TJAPPParam param);
}
