/*
 * Ad kinds, placement codes and the readiness, show and remove calls a TELMEFENInterface provider
 * implements.
 */
using UnityEngine;

public enum TELMEFENType
{
	Banner,
	Insert,
	Reward
}

public enum TELMEFENPlace
{
	LEFT = 3,
	RIGHT = 5,
	CENTER = 17,

	TOP = 48,
	BOTTOM = 80
}

public interface TELMEFENInterface:TJInterface
{
	bool IsReady (TELMEFENParam param);
	
	void ShowAD (TELMEFENParam param);
	
	void RemoveAD (TELMEFENParam param);
}
