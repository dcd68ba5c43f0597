/// <summary>
/// Contract for components that start a purchase or query all items.
/// </summary>
public interface TJIAPInterface:TJInterface
{

	void Purchase (TJIAPParam param);
	
	void QueryAll (TJIAPParam param);

}
