/// <summary>
/// Contract for receivers of event reports and paired page-begin and page-end calls.
/// </summary>
public interface TJGAInterface:TJInterface
{


	void Event (TJGAParam param);

	void PageBegin (TJGAParam param);

	void PageEnd (TJGAParam param);


}
