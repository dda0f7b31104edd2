using UnityEngine;

public class BonanzaChallengeComponent : MonoBehaviour
{
    /// <summary>
    /// COINS is the only reward type defined.
    /// </summary>
    public enum ChallengeComponentRewardType {
        COINS
    }

    public string challengeName;
    public int challengeCoinReward;
    public ChallengeComponentRewardType type;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
