/*
 * Debug panel for a slot machine scene. Create loads and instantiates the menu prefab for a
 * machine tag, Construct stores the spin service, player, bonus-skip callback and GUI, and
 * setManualResultSets builds a grid of result cells plus a pick list of symbols. Start then
 * connects the toggles to debug flags on the spin service, and the buttons to balance, level,
 * score or premium changes on the player, most followed by a GUI refresh. Clicking a grid cell
 * opens the pick list; picking an option writes it into that cell and sends the whole grid to the
 * spin service.
 */
using UnityEngine;

public class DebugMenu : MonoBehaviour
{
    public bool enabled = true;

    private IDebugSpinService spinService;
    private MelriRia.Player player;
    private System.Action onSkipBonusAction;
    public tk2dUIToggleButton scatterToggle;
    public tk2dUIToggleButton bonusToggle;
    public tk2dUIToggleButton wildToggle;
    public tk2dUIToggleButton mysteryBoxToggle;
    public tk2dUIToggleButton jackpotToggle;
	public tk2dUIToggleButton sackToggle;
	public tk2dUIToggleButton dragonToggle;
    public tk2dUIToggleButton puzzleToggle;
    public tk2dUIToggleButton sideBarToggle;
    public tk2dUIToggleButton coinRainToggle;
    public tk2dUIToggleButton genieToggle;
    public tk2dUIToggleButton matchAnyGenieToggle;
    public tk2dUIToggleButton matchAnyWildToggle;
    public tk2dUIToggleButton respinToggle;
    public tk2dUIItem moreCoinsBtn;
    public tk2dUIItem levelUpBtn;
    public tk2dUIItem loseCoinsBtn;
    public tk2dUIItem skipBonus;
    public tk2dUIItem maxLevelBtn;
    public tk2dUIItem hideMenuBtn;
    public tk2dUIItem moreGems;
    public tk2dUIToggleButton challengeToggle;
    public tk2dUIToggleButton luckyCallToggle;
    public tk2dUIToggleButton useDebugHost;
    public tk2dUIToggleButton resultSetToggle;
    public tk2dUIItem setResultSetButton;
    public MelriRia.Screen bonusScreen;
    GameObject buttons;
	public GameObject scrollableArea;
    public GameObject FPSCounter;

	[SerializeField]
	private GameObject initialInstantiationPoint;
	[SerializeField]
    private GameObject resultSetButtonPrefab;
    [SerializeField]
    private GameObject resultSetOptionPrefab;
    [SerializeField]
    private GameObject resultSetButtonsLayer;
    [SerializeField]
    private GameObject resultSetOptionsLayer;
    /// <summary>
    /// Pairs a spawned button with its label and the symbol it stands for; used both for grid cells
    /// and for pick-list options, so an option's fields can be copied straight into a cell.
    /// </summary>
    public class ResultSetButton
    {
        public tk2dUIItem button;
        public ITextComponent buttonText;
        public string itemIdentifier;
        public int symbolIdentifier;
    }
    /// <summary>
    /// Grid of cells indexed [column][row], sized from the machine table dimensions; the same array
    /// is passed to the spin service after each change.
    /// </summary>
    private ResultSetButton[][] resultSetButtons;
    /// <summary>
    /// Grid cell clicked last; the next option pick is written into it.
    /// </summary>
    private ResultSetButton activeButton;
    /// <summary>
    /// One entry per distinct symbol identifier offered in the pick list.
    /// </summary>
    private ResultSetButton[] possibleResults;

    MachineGUI machineGUI;

    public void SkipBonusButtonState(bool isActive)
    {
        skipBonus.gameObject.SetActive(isActive);
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after Create has returned, so the handlers registered here can rely on
        // spinService, player and machineGUI set by Construct. maxLevelBtn and sackToggle may be
        // left unset in the prefab; the other references are used without a null check.
        setResultSetButton.OnClick += onSetResultSetButtonClick;
        resultSetToggle.OnToggle += onResultSetToggle;
        hideMenuBtn.OnClick += setMenuVisibility;
        scatterToggle.OnToggle += onScatterToggle;
        bonusToggle.OnToggle += onBonusToggle;
        wildToggle.OnToggle += onWildtoggle;
        jackpotToggle.OnToggle += onJackpotToggle;
        mysteryBoxToggle.OnToggle += onMysteryBoxToggle;
        levelUpBtn.OnDown += onLevelUpPress;
        moreCoinsBtn.OnDown += onMoreCoinsPress;
        loseCoinsBtn.OnDown += onLoseCoinsPress;
        skipBonus.OnUp += onSkipBonusPressed;
        dragonToggle.OnToggle += onDragonToggle;
        puzzleToggle.OnToggle += onPuzzleToggle;
        sideBarToggle.OnToggle += onSideBarToggle;
        coinRainToggle.OnToggle += onCoinRainToggle;
        genieToggle.OnToggle += onGenieToggle;
        matchAnyGenieToggle.OnToggle += onMatchAnyGenieToggle;
        matchAnyWildToggle.OnToggle += onMatchAnyWildToggle;
        respinToggle.OnToggle += onRespinToggle;
        challengeToggle.OnToggle += onChallengeToggle;
        useDebugHost.OnToggle += UseDebugHost_OnToggle;

        moreGems.OnClick += () =>
        {
            player.addPremiumBalance(10);
            machineGUI.setPremiumBalance(player.getPremiumBalance());
        };

        luckyCallToggle.OnToggle += (tk2dUIToggleButton toggle) =>
        {
            spinService.setLuckyCallDebug(toggle.IsOn);
        };
        
        if (maxLevelBtn != null)
        {
            maxLevelBtn.OnUp += onMaxLevel;
        }
        
        if (sackToggle != null)
        {
            sackToggle.OnToggle += onSackToggle;
        }

        // Transform.Find with a plain name searches direct children only, so the prefab needs a
        // child with exactly this name or the gameObject access throws.
        buttons = transform.Find("ScrollableArea_Vertical").gameObject;
    }

    private void UseDebugHost_OnToggle(tk2dUIToggleButton toggle)
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

	/// <summary>
	/// Each object is flipped on its own, so the list and the FPS counter stay in step only if they
	/// start in the same state.
	/// </summary>
	private void setMenuVisibility () {
		scrollableArea.SetActive (!scrollableArea.activeSelf);
        FPSCounter.SetActive(!FPSCounter.activeSelf);
	}

    public void hideMenuState(bool isActive)
    {
        hideMenuBtn.gameObject.SetActive(isActive);
    }

    private void onSkipBonusPressed()
    {
        // Clearing the reference after closing means a second press only runs the callback and
        // does not close the screen again.
        if (bonusScreen != null)
        {
            bonusScreen.Close();
            bonusScreen = null;
        }
        if (onSkipBonusAction != null) onSkipBonusAction();
    }

    private void onMaxLevel()
    {
        // Adds ten levels per press, whatever the current level is.
        player.addLevel(10);
        machineGUI.setLevel(player.getLevel()); 
    }

    private void onMoreCoinsPress()
    {
        // Adds a quarter of the balance plus one, truncated: 1000 becomes 1000 + 250 + 1 = 1251,
        // and a zero balance still gains 1.
        player.addBalance((long)(player.getBalance() * .25f) + 1);
        machineGUI.setBalance(player.getBalance());
    }

    private void onLoseCoinsPress()
    {
        long balance = player.getBalance();
        // Removes a tenth, truncated toward zero: 1000 drops to 900, while any balance below 10
        // gives a product above -1 that truncates to 0, so it stays put.
        player.addBalance((long)(-.1f * balance));
        machineGUI.setBalance(player.getBalance()); 
    }

    private void onLevelUpPress()
    {
        // Tops the score up to the threshold for the current level, e.g. 5000 needed with a score
        // of 3200 adds 1800; unlike the balance buttons, no GUI refresh follows.
        double levelUpScore = MelriRia.LevelComponent.getLevelUpNeededScore(player.getLevel()); 
        long amountNeeded = (int)levelUpScore - player.getScore();
        player.addScore(amountNeeded);
    }

    /// <summary>
    /// Each toggle handler from here to onChallengeToggle forwards the toggle's IsOn state to the
    /// matching debug flag on the spin service.
    /// </summary>
    private void onJackpotToggle(tk2dUIToggleButton toggle)
    {
        spinService.setJackpotDebug(toggle.IsOn);
    }

    private void onMysteryBoxToggle(tk2dUIToggleButton toggle)
    {
        spinService.setMysteryBoxDebug(toggle.IsOn);
    }

    private void onWildtoggle(tk2dUIToggleButton toggle)
    {
        spinService.setWildDebug(toggle.IsOn);
    }

    private void onBonusToggle(tk2dUIToggleButton toggle)
    {
        spinService.setBonusDebug(toggle.IsOn);
    }

    private void onScatterToggle(tk2dUIToggleButton toggle)
    {
        spinService.setScatterDebug(toggle.IsOn);
    }

	private void onSackToggle(tk2dUIToggleButton toggle){
		spinService.setSackDebug(toggle.IsOn);
	}

	private void onDragonToggle(tk2dUIToggleButton toggle){
		spinService.setDragonDebug(toggle.IsOn);
	}
    
    
    private void onPuzzleToggle(tk2dUIToggleButton toggle)
    {
        spinService.setPuzzleDebug(toggle.IsOn);
    }
    
    private void onSideBarToggle(tk2dUIToggleButton toggle)
    {
        spinService.setSideBarDebug(toggle.IsOn);
    }

    private void onCoinRainToggle(tk2dUIToggleButton toggle)
    {
        spinService.setCoinRainDebug(toggle.IsOn);
    }

    private void onGenieToggle(tk2dUIToggleButton toggle)
    {
        spinService.setGenieDebug(toggle.IsOn);
    }

    private void onMatchAnyGenieToggle(tk2dUIToggleButton toggle)
    {
        spinService.setMatchAnyGenieDebug(toggle.IsOn);
    }

    private void onMatchAnyWildToggle(tk2dUIToggleButton toggle)
    {
        spinService.setMatchAnyWildDebug(toggle.IsOn);
    }
    
    private void onRespinToggle(tk2dUIToggleButton toggle)
    {
        spinService.setRespinDebug(toggle.IsOn);
    }

    private void onChallengeToggle(tk2dUIToggleButton toggle)
    {
        spinService.setChallengeDebug(toggle.IsOn);
    }
    
	/// <summary>
	/// Must run before setManualResultSets and before Start's handlers fire, since both use the
	/// services stored here. It moves the skip button on z to one unit past the main camera's near
	/// clip distance, anchors the hide button's parent to the camera's upper right, and starts with
	/// the skip button hidden.
	/// </summary>
	public DebugMenu Construct(IDebugSpinService spinService, MelriRia.Player player, System.Action BonusSkip, MachineGUI machineGUI)
    {
        skipBonus.gameObject.transform.position = new Vector3(skipBonus.gameObject.transform.position.x, skipBonus.gameObject.transform.position.y, Camera.main.transform.position.z + Camera.main.nearClipPlane + 1);
        hideMenuBtn.gameObject.transform.parent.gameObject.GetComponent<tk2dCameraAnchor>().AnchorCamera = Camera.main;
        hideMenuBtn.gameObject.transform.parent.gameObject.GetComponent<tk2dCameraAnchor>().AnchorPoint = tk2dBaseSprite.Anchor.UpperRight;
        this.spinService = spinService;
        this.player = player;
        this.machineGUI = machineGUI;
        this.onSkipBonusAction = BonusSkip;
        SkipBonusButtonState(false);
        return this;
    }

	/// <summary>
	/// Construct is called before setManualResultSets because the latter sends the grid to the
	/// spinService that Construct stores.
	/// </summary>
	public static DebugMenu Create(IDebugSpinService spinService, MelriRia.Player player, System.Action BonusSkip, MelriRia.MachineSettings settings, MachineGUI machineGUI)
    {
		GameObject prefab = ResourceManager.sharedManager.LoadPrefab("DebugMenu", settings.MACHINE_TAG);
        GameObject menuObject = (GameObject)GameObject.Instantiate(prefab);
		DebugMenu debugMenu = menuObject.GetComponent<DebugMenu>();
        DebugMenu result = debugMenu.Construct(spinService, player, BonusSkip, machineGUI);
        result.setManualResultSets(settings);
        return result;
    }

    public void setManualResultSets(MelriRia.MachineSettings settings)
    {
        int columns = settings.MACHINE_TABLE_DIMENSIONS.numOfColumns;
        int rows = settings.MACHINE_TABLE_DIMENSIONS.numOfRows;
        Vector3 buttonPosition = initialInstantiationPoint.transform.position;


        // The outer index is the column, the inner one the row.
        resultSetButtons = new ResultSetButton[columns][];
        for (int j = 0; j < resultSetButtons.Length;j++)
        {
            resultSetButtons[j] = new ResultSetButton[rows];
        }

        System.Collections.Generic.List<string> optionIdentifiers = new System.Collections.Generic.List<string>();
        // Collects each distinct item identifier from the symbol dimension list in key order,
        // skipping the bonus symbol when the machine has no bonus configured.
        foreach (string key in settings.HEIGHT_CONFIGURATION.getFullSymbolDimensionList().Keys)
        {
            string itemIndentifier = settings.HEIGHT_CONFIGURATION.getFullSymbolDimensionList()[key].itemIdentifier;

            if (!optionIdentifiers.Contains(itemIndentifier))
            {
                if (itemIndentifier == OddsData.SYMBOLS.BONUS.ToString() && !settings.BONUS_CONFIGURATION.hasBonus)
                    continue;
                optionIdentifiers.Add(itemIndentifier);
            }
        }
        possibleResults = new ResultSetButton[optionIdentifiers.Count];
        int xPosMultiple = 0;
        //Creates the option Buttons
        for (int q = 0; q < possibleResults.Length; q++)
        {
            // Options go in columns of 12: for q = 12 the x offset becomes 125 and y = -600 + 600
            // = 0, so the second column starts level with the first.
            if ((q % 12) == 0 && q != 0)
                xPosMultiple++;
            GameObject current = (GameObject)GameObject.Instantiate(resultSetOptionPrefab);
            possibleResults[q] = new ResultSetButton();
            possibleResults[q].button = ((GameObject)current).GetComponent<tk2dUIItem>();
            possibleResults[q].button.OnClickUIItem += onResultSetOptionClick;
            possibleResults[q].buttonText = (ITextComponent)current.GetComponentInChildren(typeof(ITextComponent));
            possibleResults[q].buttonText.text = optionIdentifiers[q];
            possibleResults[q].itemIdentifier = optionIdentifiers[q];
            current.transform.position = initialInstantiationPoint.transform.position + new Vector3(xPosMultiple * 125, (q*-50) + (xPosMultiple*600), -6);

            current.transform.parent = resultSetOptionsLayer.transform;
        }
        //Creates the main Buttons
        for (int j = 0; j < resultSetButtons.Length;j++)
        {
            for (int k = 0; k < resultSetButtons[j].Length;k++)
            {
                // Every cell starts as NORMAL_1 with symbol id 0 until an option is picked for it.
                GameObject current = (GameObject)GameObject.Instantiate(resultSetButtonPrefab);
                resultSetButtons[j][k] = new ResultSetButton();
                resultSetButtons[j][k].button = ((GameObject)current).GetComponent<tk2dUIItem>();
                resultSetButtons[j][k].button.OnClickUIItem += onResultSetButtonArrayClick;
                resultSetButtons[j][k].buttonText = (ITextComponent)current.GetComponentInChildren(typeof(ITextComponent));
                resultSetButtons[j][k].buttonText.text = "NORMAL_1";
                resultSetButtons[j][k].itemIdentifier = "NORMAL_1";
                resultSetButtons[j][k].symbolIdentifier = 0;
                current.transform.position = buttonPosition;
                current.transform.parent = resultSetButtonsLayer.transform;
                // Each row sits 50 units below the one before.
                buttonPosition -= new Vector3(0, 50, 0);
            }
            // After a column the y has dropped by rows * 50; this restores it and shifts right by
            // 135, e.g. with 3 rows the next column starts 150 units back up.
            buttonPosition += new Vector3(135, rows * 50, 0);
        }

        // Sends the default grid, so the spin service holds the same array that later clicks edit.
        spinService.updateResultSet(resultSetButtons);
    }

    private void onSetResultSetButtonClick()
    {
        // Shows or hides the grid of cells.
        resultSetButtonsLayer.SetActive(!resultSetButtonsLayer.activeSelf);
    }

    private void onResultSetToggle(tk2dUIToggleButton toggle)
    {
        spinService.setResultSet(toggle.IsOn);
    }

    private void onResultSetButtonArrayClick(tk2dUIItem sender)
    {
        // The break leaves only the inner loop; if no cell matches, activeButton keeps its
        // previous value.
        for (int j = 0; j < resultSetButtons.Length; j++)
        {
            for (int k = 0; k < resultSetButtons[j].Length; k++)
            {
                if (resultSetButtons[j][k].button == sender)
                {
                    activeButton = resultSetButtons[j][k];
                    break;
                }
            }
        }
        // Opens the pick list even when no cell matched.
        resultSetOptionsLayer.SetActive(true);
    }

    private void onResultSetOptionClick(tk2dUIItem sender)
    {
        // Copies the label, identifier and symbol id of the clicked option into the selected cell,
        // then closes the list and resends the whole grid.
        foreach (ResultSetButton option in possibleResults)
        {
            if (option.button == sender)
            {
                activeButton.buttonText.text = option.buttonText.text;
                activeButton.itemIdentifier = option.itemIdentifier;
                activeButton.symbolIdentifier = option.symbolIdentifier;
            }
        }
        resultSetOptionsLayer.SetActive(false);
        spinService.updateResultSet(resultSetButtons);
    }
}
