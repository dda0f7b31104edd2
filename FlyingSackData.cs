/// <summary>
/// Stores odds, minimum spacing and win range for the flying sack and, separately, for the diamond.
/// Constructors given an odds source fill all eight values from it through LoadDefaults, while the
/// copy constructor takes them from another instance through Copy instead.
/// </summary>
public class FlyingSackData
{
	public static readonly int DEFAULT_FLYING_SACK_MIN_WIN 	= 4;
	public static readonly int DEFAULT_FLYING_SACK_MAX_WIN 	= 8;
	public static readonly int DEFAULT_DIAMOND_MIN_WIN 		= 30;
	public static readonly int DEFAULT_DIAMOND_MAX_WIN			= 60;

	public int 	probability						{get;set;}
	public int	minIntervalBetweenSacks 		{get;set;}

	public int 	minWinAmount					{get;set;}
	private int _maxWinAmount;

	public int 	maxWinAmount						
	{
		get{return _maxWinAmount;}
		set{_maxWinAmount = value;}
	}

	//--------------------------------------------

	public int 	diamond_probability						{get;set;}
	public int	diamond_minIntervalBetweenSacks 		{get;set;}
	
	public int 	diamond_minWinAmount					{get;set;}
	public int  diamond_maxWinAmount					{get;set;}
	
	/// <summary>
	/// Only LoadDefaults reads this, and it must be set before that call, which is why both
	/// constructors assign it first.
	/// </summary>
	private IFlyingSackOdds flyingSackOdds;
	
	[System.Obsolete]
	public FlyingSackData()
	{
		flyingSackOdds = new MelriRia.FlyingSackOdds();
		LoadDefaults ();
	}

	public FlyingSackData(IFlyingSackOdds flyingSackOdds)
	{
		this.flyingSackOdds = flyingSackOdds;
		LoadDefaults ();
	}

	/// <summary>
	/// Copy does not carry over flyingSackOdds, so this instance holds null there and LoadDefaults
	/// on it would throw.
	/// </summary>
	public FlyingSackData(FlyingSackData other)
	{
		Copy (other);
	}

	/// <summary>
	/// Overwrites all eight values, so calling it again resets any setting changed since
	/// construction.
	/// </summary>
	public void LoadDefaults()
	{
		probability				= flyingSackOdds.DEFAULT_ODDS_FLYING_SACK;
		minIntervalBetweenSacks	= flyingSackOdds.DEFAULT_SPINS_BETWEEEN_FLYING_SACK;

		maxWinAmount					= flyingSackOdds.DEFAULT_FLYING_SACK_MAX_WIN;
		minWinAmount					= flyingSackOdds.DEFAULT_FLYING_SACK_MIN_WIN;

		diamond_probability				= flyingSackOdds.DEFAULT_ODDS_DIAMOND;
		diamond_minIntervalBetweenSacks	= flyingSackOdds.DEFAULT_SPINS_BETWEEEN_DIAMOND;

		diamond_minWinAmount			= flyingSackOdds.DEFAULT_DIAMOND_MIN_WIN;
		diamond_maxWinAmount			= flyingSackOdds.DEFAULT_DIAMOND_MAX_WIN;

	}

	/// <summary>
	/// Copies the eight values field by field, and nothing checks that each minimum stays at or
	/// below its maximum.
	/// </summary>
	public void Copy(FlyingSackData other)
	{
		probability				= other.probability;
		minIntervalBetweenSacks	= other.minIntervalBetweenSacks;

		minWinAmount		= other.minWinAmount;
		maxWinAmount		= other.maxWinAmount;

		diamond_maxWinAmount			= other.diamond_maxWinAmount;
		diamond_minIntervalBetweenSacks	= other.diamond_minIntervalBetweenSacks;
		diamond_minWinAmount			= other.diamond_minWinAmount;
		diamond_probability				= other.diamond_probability;
	}
}
