/// <summary>
/// Contract for a connectable service: connection state, score reporting, leaderboard and
/// achievement display.
/// </summary>
public interface TJGSInterface:TJInterface
{
	
	
	bool IsConnected { get; }
	
	void Connect (TJGSParam param);
	
	void ReportScore (TJGSParam param);
	
	void ShowLeaderboard (TJGSParam param);
	
	void ShowAchievement (TJGSParam param);
	
}
