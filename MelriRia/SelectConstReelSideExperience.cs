/*
 * Runs a slot machine side experience as a FlowCanvas graph. The file also holds data and win
 * types for constant reel symbols and the graph nodes that designers wire up. When the graph
 * starts, SideExperienceGraph finds its entry nodes, gives the machine's symbol generator to the
 * constant reel nodes, and records which well-known blackboard variables exist. Each spin,
 * ModifyResultSetBeforeCalculation attaches a fresh result data dictionary to the result set,
 * exposes it as currentData for Set Result Data nodes, and then fires the Before Calculation
 * entry. Machine queries such as getReward read blackboard variables only if they existed at
 * start; otherwise they return 0, false or null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using FlowCanvas;
using FlowCanvas.Nodes;
using ParadoxNotion.Design;
using System;

namespace MelriRia
{
	public class SelectConstReelByItemSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public bool isCollectible;
        public bool shouldAnimateEndOfFreeSpin;
        public ResultSymbolData resultSymbolData;
        public Symbol symbol;

        /// <summary>
        /// The isDiamond argument is stored as isCollectible, and symbol is left null.
        /// </summary>
        public SelectConstReelByItemSideExperienceSymbolData(ResultSymbolData resultSymbolData, bool isDiamond, bool shouldAnimateEndOfFreeSpin)
        {
            this.resultSymbolData = resultSymbolData;
            this.isCollectible = isDiamond;
            this.shouldAnimateEndOfFreeSpin = shouldAnimateEndOfFreeSpin;
        }

        /// <summary>
        /// The type is fixed for every instance, so code that scans a symbol's side experience list
        /// by type can pick out this entry.
        /// </summary>
        public SideExperienceDataType type
        {
            get
            {
                return SideExperienceDataType.SELECT_CONST_REEL;
            }
        }
    }

    public class SelectConstReelByItemSideExperienceWin : IWin, ISideExperienceWin
	{
        public ISpinResult spinResult;
        /// <summary>
        /// The win amount is set once in the constructor and cannot change afterwards.
        /// </summary>
        long winAmount;
        List<SelectConstReelByItemSideExperienceSymbolData> symbolsSideExperienceData;
        /// <summary>
        /// Stays null until a caller assigns SideExperienceResultData.
        /// </summary>
        List<ISideExperienceResultData> _sideExperienceResultData;
        
        public SelectConstReelByItemSideExperienceWin(long winAmount, List<SelectConstReelByItemSideExperienceSymbolData> symbolsSideExperienceData)
        {
            this.symbolsSideExperienceData = symbolsSideExperienceData;
            this.winAmount = winAmount;
        }

        public SIDE_WIN_TYPE getSideWinType()
        {
			return SIDE_WIN_TYPE.SELECT_CONST_REEL;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
		{
			return winAmount;
		}

		public List<ISideExperienceResultData> SideExperienceResultData
		{
			get
			{
				return this._sideExperienceResultData;
			}
			set
			{
				this._sideExperienceResultData = value;
			}
		}
        /// <summary>
        /// Returns a new list so callers can add or remove entries without changing this win's
        /// list; the symbol data objects inside are still shared. If the constructor was given
        /// null, the List constructor throws ArgumentNullException here.
        /// </summary>
        public List<SelectConstReelByItemSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            return new List<SelectConstReelByItemSideExperienceSymbolData> (symbolsSideExperienceData);
        }
    }

	#region Graph Nodes

	[FlowCanvas.FlowNode.ContextDefinedInputs(typeof(System.Collections.IEnumerable))]
	[FlowCanvas.FlowNode.ContextDefinedOutputs(typeof(ResultSymbolData))]
	[Category("Side Experience")]
	[Description("Iterates over the symbols set")]
	public sealed class ForEachResultSymbol : FlowControlNode
	{
		/// <summary>
		/// These fields hold the current iteration's values; the output ports read them lazily
		/// while Do runs.
		/// </summary>
		ResultSymbolData current;
		int currentRow;
		int currentCol;

		bool broken;

		protected override void RegisterPorts()
		{
			// The input is indexed as symbols[col][row]: the outer array is columns and each inner
			// array is the rows of that column.
			var symbolsInput = AddValueInput<ResultSymbolData[][]>("Symbols");
			AddValueOutput<ResultSymbolData>("Current", () => current);
			AddValueOutput<int>("Row", () => currentRow);
			AddValueOutput<int>("Col", () => currentCol);

			var fCurrent = AddFlowOutput("Do");
			var fFinish = AddFlowOutput("Done");

			AddFlowInput("In", delegate(Flow f)
				{
					var symbols = symbolsInput.value;
					// With no symbols, only Done fires and Do never runs.
					if (symbols == null)
					{
						fFinish.Call(f);
						return;
					}
					// Cleared at the start of each run so a Break from an earlier run does not
					// stop this one.
					broken = false;
					// For a 5 by 3 grid, Do fires 15 times in the order column 0 rows 0 to 2, then
					// column 1, and so on; jagged columns of different heights are each walked to
					// their own length.
					for (int i = 0; i < symbols.Length; i++)
					{
						currentCol = i;
						for (int j = 0; j < symbols[i].Length; j++)
						{
							// Once Break has fired during a Do call, the flag stays set, so every
							// later inner loop exits before calling Do. The outer loop still runs
							// to the end, and Done still fires.
							if (broken)
							{
								break;
							}
							current = symbols[i][j];
							currentRow = j;
							// The call is synchronous, so downstream nodes must read Current, Row
							// and Col during this call; the next iteration overwrites them.
							fCurrent.Call(f);
						}
					}

					fFinish.Call(f);
				});
			AddFlowInput("Break", delegate
				{
					broken = true;
				});
		}
	}

	public sealed class ExtractResultSet : ExtractorNode<ResultSet, ResultSymbolData[][], List<ResultSymbolData>>
	{
		public override void Invoke(ResultSet resultSet, out ResultSymbolData[][] actualSymbols, out List<ResultSymbolData> actualSymbolsList)
		{
			actualSymbols = resultSet.actualSymbols;
			// The second output is a flat list of only the symbols within the grid dimensions, as
			// opposed to the raw jagged array.
			actualSymbolsList = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
		}
	}

	public sealed class InjectResultSet : InjectorNode<ResultSet, bool, bool>
	{
		public override void Invoke(ResultSet resultSet, bool hasBonus, bool hasScatter)
		{
			// Only inputs reported as set are written: index 1 is hasBonus and index 2 is
			// hasScatter. A value that is not set keeps what the result set already had.
			if (IsSet(1))
			{
				resultSet.hasBonus = hasBonus;
			}
			if (IsSet(2))
			{
				resultSet.hasScatter = hasScatter;
			}
		}
	}

	public sealed class ExtractResultSymbolData : ExtractorNode<ResultSymbolData, string, int>
	{
		public override void Invoke(ResultSymbolData symbol, out string name, out int identifier)
		{
			// Maps itemIdentifier to Name and symbolIdentifier to the int output.
			name = symbol.itemIdentifier;
			identifier = symbol.symbolIdentifier;
		}
	}

	public sealed class InjectResultSymbol : InjectorNode<ResultSymbolData, string, int>
	{
		public override void Invoke(ResultSymbolData resultSymbol, string name, int identifier)
		{
			// As with InjectResultSet, only set inputs overwrite the symbol: index 1 is the item
			// name and index 2 is the numeric identifier.
			if (IsSet(1))
			{
				resultSymbol.itemIdentifier = name;
			}
			if (IsSet(2))
			{
				resultSymbol.symbolIdentifier = identifier;
			}
		}
	}

	[Category("Side Experience/Entry Point")]
	[Name("Before Calculation")]
	public sealed class ModifyResultSetBeforeCalculationGraphNode : SideExperienceNode
	{
		/// <summary>
		/// These fields hold the current spin's arguments; the value outputs read them while the
		/// Start flow runs.
		/// </summary>
		FlowOutput m_Start;
        List<ResultSymbolData> m_Symbols;
        bool m_InFreeSpins;

        ResultSet m_ResultSet;
        int m_CurrentFreeSpins;
		long m_TotalBet;

		protected override void RegisterPorts()
		{
			m_Start = AddFlowOutput("Start");
			AddValueOutput<ResultSet>("Result Set", () => { return m_ResultSet;  }); 
            AddValueOutput<int>("CurrentFreeSpins", () => { return m_CurrentFreeSpins;  });
            AddValueOutput<bool>("InFreeSpins", () => { return m_InFreeSpins;  });
            AddValueOutput<long>("Total Bet", () => { return m_TotalBet;  });
		}

		/// <summary>
		/// Stores the spin values first and then fires Start synchronously, so every downstream
		/// node reads this spin's result set, bet and free spin state. The spinCount and
		/// stickyWilds arguments are not stored.
		/// </summary>
		public void run (ResultSet resultSet, 
						 long spinCount, 
						 bool stickyWilds, 
						 bool inFreeSpins, 
						 long betInCoins,
		                 int currentFreeSpins)
		{
            m_ResultSet = resultSet;
            m_TotalBet = betInCoins;
            m_CurrentFreeSpins=currentFreeSpins;
			// This flat list covers only the symbols inside the grid dimensions.
			m_Symbols = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions ();
			m_InFreeSpins = inFreeSpins;
			
			m_Start.Call(new Flow(1));
		}
    }

	[Category("Side Experience")]
	[Name("After Calculation")]
	public sealed class ModifyResultSetAfterCalculationGraphNode : EventNode
	{
		FlowOutput m_Start;
		List<ResultSymbolData> m_Symbols;
		bool m_InFreeSpins;
        ResultSet m_ResultSet;
        int m_CurrentFreeSpins;
        long m_WinAmount;
        long m_TotalBet;

        protected override void RegisterPorts()
		{
			m_Start = AddFlowOutput("Start");
            AddValueOutput<ResultSet>("Result Set", () => { return m_ResultSet; });
            AddValueOutput<long>("Win Amount", () => { return m_WinAmount; });
            AddValueOutput<long>("Total Bet", () => { return m_TotalBet; });
        }

        /// <summary>
        /// Only the result set, the win amount and totalBet are captured; the other arguments are
        /// ignored. Start then fires synchronously.
        /// </summary>
        public void run (ResultSet resultSet , long spentTotalBet , bool stickyWilds , long winAmount , long totalBet, long totalBetWithFeatureTax)
		{
            m_WinAmount = winAmount;
            m_TotalBet = totalBet;
            m_ResultSet = resultSet;
			m_Start.Call(new Flow(1f));
		}
	}
		
	[Category("Side Experience")]
	[Description("Reports Event Through AnalyticsManager")]
	public sealed class ReportEventWithParameters : SideExperienceNode
	{
		[SerializeField]  string header = "title";
		
		/// <summary>
		/// Each serialized field name becomes a string input port with the same name and, at fire
		/// time, a parameter key with the same name.
		/// </summary>
		[SerializeField]  string[] fields = new string[] {};
		
		ValueInput<string>[] fieldInputs = new ValueInput<string>[] {};

		protected override void RegisterPorts()
		{
			var OutputFire = AddFlowOutput(string.Empty);
            // The port array is rebuilt on every registration so it always has the same length as
            // fields.
            fieldInputs = new ValueInput<string>[fields.Length];
			for (int i = 0; i < fieldInputs.Length; i++)
			{
				fieldInputs[i] = AddValueInput<string> (fields[i]);
			}

			AddFlowInput("In", delegate(Flow f)
				{
					// A new dictionary is built on each fire. Duplicate names in fields would make
					// Add throw ArgumentException, and a null name would throw
					// ArgumentNullException.
					var parm = new Dictionary<string, string>();
					for(int i=0;i<fields.Length;i++)
					{
						parm.Add(fields[i],fieldInputs [i].value);
					}
					// The event is reported under header with all field values, and only then does
					// the output fire.
					AnalyticsManager.sharedManager().reportEventWithStandardParameters(header, parm);
					OutputFire.Call(f);
				});
		}
	}

    [Name("Random Num")]
    public sealed class RandomNumGraphNode : SideExperienceNode
    {

        private int m_Value;
        private ValueInput<int> m_Min;
        private ValueInput<int> m_Max;
        private FlowOutput m_Out;

        /// <summary>
        /// The number is drawn once per In pulse and kept; reads of Number return the same value
        /// until the next pulse. The integer Random.Range excludes Max, so Min 1 and Max 6 yields 1
        /// to 5, and equal bounds return Min.
        /// </summary>
        public void Invoke(Flow f)
        {
            m_Value = UnityEngine.Random.Range(m_Min.value, m_Max.value);
            m_Out.Call(f);
        }

        protected override void RegisterPorts()
        {
            AddFlowInput("In", Invoke);
            m_Out = AddFlowOutput ("Out");
            m_Min = this.AddValueInput<int>("Min");
            m_Max = this.AddValueInput<int>("Max");
            AddValueOutput<int>("Number", () => { return this.m_Value; });
        }
    }

	#endregion

	#region Graph

    /// <summary>
    /// Acts both as the machine's side experience and as its own odds parser. The machine calls
    /// into it, and its results come from blackboard variables the graph sets.
    /// </summary>
    public sealed class SideExperienceGraph : FlowGraph, ISideExperience, ISideExperienceOdds
    {
		/// <summary>
		/// Each flag records whether the blackboard had the matching variable when the graph
		/// started. The getters check the flag before reading the variable.
		/// </summary>
		bool m_HasVarCanCompleteExperience;
		bool m_HasVarGetReward;
		bool m_HasVarHasFollowUpSpin;
		bool m_HasVarShouldRewardScatter;
		bool m_HasVarShouldRewardBonus;
		bool m_HasAdditionalFreeSpins;
		bool m_HasOddsTable;
		bool m_HasShouldRecalculateBigWins;

		/// <summary>
		/// Cached at start. If a graph holds several nodes of one kind, the last one found in
		/// allNodes is used.
		/// </summary>
		ModifyResultSetBeforeCalculationGraphNode m_ModifyResultSetBeforeCalculationGraphNode;
		ModifyResultSetAfterCalculationGraphNode m_ModifyResultSetAfterCalculationGraphNode;
		ResetGraphNode m_ResetGraphNode;
		/// <summary>
		/// When the graph contains Set or Reset Constant Reels nodes, this must be a
		/// SymbolsGeneratorConstReel or null before start. Any other type makes the cast at start
		/// throw InvalidCastException.
		/// </summary>
		public ISymbolsGenerator	symbolGenerator;
		public MachineSettings		machineSettings;

		/// <summary>
		/// Points at the data dictionary of the result data attached during the latest
		/// ModifyResultSetBeforeCalculation call; Set Result Data nodes write here.
		/// </summary>
		public Dictionary<string, object> currentData;

		public SpinResultsCalcualtor spinResultsCalcualtor;

		public override bool useLocalBlackboard
		{
			// Each graph instance keeps its own variables, so the reward and flag variables are
			// not shared between graphs.
			get { return true; }
		}

		protected override void OnGraphStarted()
		{
			base.OnGraphStarted();

			for (int i = 0; i < allNodes.Count; i++)
			{
				if (allNodes[i] is ModifyResultSetBeforeCalculationGraphNode)
				{
					m_ModifyResultSetBeforeCalculationGraphNode = (ModifyResultSetBeforeCalculationGraphNode)allNodes[i];
				}
				else if (allNodes[i] is ModifyResultSetAfterCalculationGraphNode)
				{
					m_ModifyResultSetAfterCalculationGraphNode = (ModifyResultSetAfterCalculationGraphNode)allNodes[i];
				}
				else if (allNodes[i] is ResetGraphNode)
				{
					m_ResetGraphNode = (ResetGraphNode)allNodes[i];
				}
                else if(allNodes[i] is SetConstantReels)
                {
                    ((SetConstantReels)allNodes[i]).symbolsGeneratorConstReel = (SymbolsGeneratorConstReel)symbolGenerator;
                }
                else if(allNodes[i] is ResetConstantReels)
                {
                    ((ResetConstantReels)allNodes[i]).symbolsGeneratorConstReel = (SymbolsGeneratorConstReel)symbolGenerator;
                }
            }

			// Variable presence is checked only here, so variables added after the graph starts
			// are never read by the getters.
			string[] blackboardVars = blackboard.GetVariableNames();
			for (int i = 0; i < blackboardVars.Length; i++)
			{
				switch (blackboardVars[i])
				{
					case "CanCompleteExperience":
						m_HasVarCanCompleteExperience = true;
						break;
					case "Reward":
						m_HasVarGetReward = true;
						break;
					case "ShouldRewardScatter":
						m_HasVarShouldRewardScatter = true;
						break;
					case "ShouldRewardBonus":
						m_HasVarShouldRewardBonus = true;
						break;
					case "HasFollowUpSpin":
						m_HasVarHasFollowUpSpin = true;
						break;
					case "AdditionalFreeSpins":
						m_HasAdditionalFreeSpins = true;
						break;
					case "OddsTable":
						m_HasOddsTable = true;
						break;
					case "ShouldRecalculateBigWins":
						m_HasShouldRecalculateBigWins = true;
						break;
				}
			}
		}

		#region Methods

		public void ModifyResultSetBeforeCalculation
		(
			ResultSet resultSet, 
			long spinCount, 
			bool stickyWilds, 
			bool inFreeSpins, 
			long betInCoins,
            int currentFreeSpins
		)
		{
			// Result data is created and attached only in play mode. Outside it, currentData keeps
			// its previous value, which is null until the first play mode call.
			if (Application.isPlaying)
			{
				NodeSideExperienceResultData nodeSideExperienceResultData = new NodeSideExperienceResultData();
				// currentData is set before the entry node runs, so Set Result Data nodes in the
				// Before Calculation flow write into this spin's result data.
				currentData = nodeSideExperienceResultData.data;
				resultSet.AddSideExperienceResultData(nodeSideExperienceResultData);
			}
			// A graph with no Before Calculation node still gets its result data attached but runs
			// no logic.
			if (m_ModifyResultSetBeforeCalculationGraphNode != null)
			{
				m_ModifyResultSetBeforeCalculationGraphNode.run(resultSet, spinCount, stickyWilds, inFreeSpins, betInCoins,currentFreeSpins);
			}
		}

		public void ModifyResultSetAfterCalculation
		(
			ResultSet resultSet,
			long spentTotalBet,
			bool stickyWilds,
			long winAmount,
			long totalBet,
			long totalBetWithFeatureTax
		)
		{
			if (m_ModifyResultSetAfterCalculationGraphNode != null)
			{
                m_ModifyResultSetAfterCalculationGraphNode.run (resultSet, spentTotalBet, stickyWilds, winAmount, totalBet, totalBetWithFeatureTax);
			}
		}
		public void Reset()
		{
			if (m_ResetGraphNode != null)
			{
				m_ResetGraphNode.run();
			}
		}

		/// <summary>
		/// The &amp;&amp; short-circuits, so a missing variable is never read and the result is
		/// false.
		/// </summary>
		public bool canCompleteExperience()
		{
			return m_HasVarCanCompleteExperience && blackboard.GetValue<bool>("CanCompleteExperience");
		}

        /// <summary>
        /// Always false, whatever the graph contains.
        /// </summary>
        public bool canCompleteExperienceInCascade ()
        {
            return false;
        }

		/// <summary>
		/// Returns 0 when the graph defines no Reward variable.
		/// </summary>
		public long getReward()
		{
			if (m_HasVarGetReward)
			{
				return blackboard.GetValue<long>("Reward");
			}
			return 0;
		}
		
		public void ModifyOddsData(List<OddsData> oddsData, bool inFreeSpins = false)
        {
       
        }

        public void SetOddsData(List<OddsData> oddsData)
        {
            
        }

		public void OnBeforeResultSetOddsGeneration()
		{
			
		}

        /// <summary>
        /// Sets the win amount of every line win to zero, whatever the graph holds; special wins
        /// are left unchanged.
        /// </summary>
        public void ModifyWinningSymbolsCombinationWinsAfterCalculation (List<WinningSymbolsCombination> lineWins, List<WinningSymbolsCombination> specialWins)
        {
            foreach (WinningSymbolsCombination winningSymbolsCombination in lineWins)
            {
                winningSymbolsCombination.winAmount = 0;
            }
        }

		public bool ShouldRecalculateBigWinsAfterCalculation(ResultSet resultSet)
		{
			return m_HasShouldRecalculateBigWins && blackboard.GetValue<bool>("ShouldRecalculateBigWins");
		}

		public bool hasFollowUpSpin()
		{
			return m_HasVarHasFollowUpSpin && blackboard.GetValue<bool>("HasFollowUpSpin");
		}

        public void ModifyResultSetAfterCascade(ResultSet resultSet, List<ResultSymbolData> cascadedSymbols)
        {
        }

		public void ModifyResultBeforeCascadeCalculation (ResultSet resultSet, long betInCoins, List<ResultSymbolData> cascadedSymbols)
		{
			
		}

        public bool shouldRewardScatter(ResultSet resultSet)
		{
			return m_HasVarShouldRewardScatter && blackboard.GetValue<bool>("ShouldRewardScatter");
		}

        public void addSideExperienceInitialData(ResultSet resultSet)
        {
        }

		public void OnAddedFreeSpins(int freeSpins)
		{
		}
		
		public void OnAddFlyingSackToSpinResult(ISpinResult spinresult)
		{
		}

		public void OnAddBonusToSpinResult(ISpinResult spinresult)
		{
	
		}

        public void onSpinEnded(ISpinResult spinResult)
        {
        }
		/// <summary>
		/// Returns 0 when the graph defines no AdditionalFreeSpins variable.
		/// </summary>
		public int GetAdditionalFreeSpins()
		{
			if (m_HasAdditionalFreeSpins)
			{
				return blackboard.GetValue<int>("AdditionalFreeSpins");
			}
			return 0;
		}
		public void onMachineExit()
		{
		}
		public void onApplicationPause(bool isApplicationPaused)
		{
		}
        public void onGambleEnd(long gambleWin, long gambleBet)
        {
        }
        //checks if current bet should be changed to variable bet amount
        public bool shouldChangeBet(long bet, FOLLOW_UP_SPIN_TYPE followUpSpinType)
        {
            return false;
        }

        public long getNewBet(long bet)
        {
            return 0;
        }

        /// <summary>
        /// Returns the graph itself, which implements ISideExperienceOdds.
        /// </summary>
        public ISideExperienceOdds getSideExperinceOddsParser()
        {
            return this;
        }

        public void setCompositeActiveMachines(int[] activeMachinesIDs)
        {

        }

        public bool shoudUseAverageBetNextSpin()
        {
            return false;
        }

        public long getAverageBetForNextSpin()
        {
            return 0;
        }

        // SIDE EXPERIENCES ODDS
        public void Parse(JSONObject jsonObject)
		{
		
		}

		public string getOddsUniqueName()
		{
			// The unique name and the data type both come from NODE_DATA, so they always match.
			return SideExperienceDataType.NODE_DATA.ToString();
		}
		
		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.NODE_DATA;
		}

		/// <summary>
		/// Returns null when there is no OddsTable variable; otherwise it returns the table name
		/// the graph has set.
		/// </summary>
		public string getOddsIdentifier()
		{
			if (m_HasOddsTable)
			{
				return blackboard.GetValue<string>("OddsTable");
			}
			return null;
		}

		public bool shouldRewardBonus(ResultSet resultSet)
		{
			return m_HasVarShouldRewardBonus && blackboard.GetValue<bool>("ShouldRewardBonus");
		}

		#endregion
	}
	
	#endregion

	#region SideExperience Nodes

	[Name("Set Symbol Data")]
    public sealed class SetSymbolDataNodeGraph : SideExperienceNode
    {
        protected override void RegisterPorts()
        {
            FlowOutput _out = AddFlowOutput("Out");
            var symbol = AddValueInput<ResultSymbolData>("Symbol");
			ValueInput<string> name = AddValueInput<string>("Name");
			ValueInput<object> data = AddValueInput<object>("Data");
			
			AddFlowInput("In", delegate(Flow f)
				{
					// Find returns the first NODE_DATA entry. The as cast gives null if that entry
					// is not a NodeSideExperienceSymbolData, and then a new entry is added.
					NodeSideExperienceSymbolData nodeSideExperienceSymbolData = symbol.value.sideExperiences.Find((ISideExperienceSymbolData m) => { return m.type == SideExperienceDataType.NODE_DATA; }) as NodeSideExperienceSymbolData;

                    if (nodeSideExperienceSymbolData == null)
					{
						nodeSideExperienceSymbolData = new NodeSideExperienceSymbolData();
						symbol.value.AddSideExperienceData(nodeSideExperienceSymbolData);
					}

					// Works as an upsert: an existing key is overwritten and a new one is added. A
					// null name makes the dictionary throw ArgumentNullException.
					if (nodeSideExperienceSymbolData.data.ContainsKey(name.value))
					{
						nodeSideExperienceSymbolData.data[name.value] = data.value;
					}
					else
					{
						nodeSideExperienceSymbolData.data.Add(name.value, data.value);
					}
					
					_out.Call(f);
				});
		}
	}

	[Name("Set Result Data")]
    public sealed class SetResultDataNodeGraph : SideExperienceNode
    {
		protected override void RegisterPorts()
		{
			FlowOutput _out = AddFlowOutput("Out");
			ValueInput<string> name = AddValueInput<string> ("Name");
			ValueInput<object> data = AddValueInput<object> ("Data");

			AddFlowInput ("In", delegate (Flow f) {
				// The cast throws if this node sits in any graph other than SideExperienceGraph.
				// The writes also need ModifyResultSetBeforeCalculation to have set currentData
				// during play mode.
				SideExperienceGraph graph = (SideExperienceGraph)this.graph;

				if (graph.currentData.ContainsKey(name.value))
				{
					graph.currentData[name.value] = data.value;
				}
				else
				{
					graph.currentData.Add(name.value, data.value);
				}

				_out.Call(f);
			});
		}
    }
	
	[Name("ResultSymbolData View")]
	public class ResultSymbolDataViewGraphNode : SideExperienceNode
	{
		ValueInput<ResultSymbolData> m_Symbol;
		protected override void RegisterPorts()
		{
			m_Symbol = AddValueInput<ResultSymbolData>("Symbol");
			// Both outputs read the connected symbol each time they are pulled, so they always
			// reflect its current fields.
			AddValueOutput<string>("Item", () => { return m_Symbol.value.itemIdentifier; });
			AddValueOutput<int>("Type", () => { return m_Symbol.value.symbolIdentifier; });
		}
	}
	
	[Description("Returns a random number in the range, will return different number on each get")]
	[Category("Side Experience")]
	public sealed class RandomNumber : FlowControlNode
	{
		protected override void RegisterPorts()
		{
			var min = AddValueInput<int>("Min");
			var max = AddValueInput<int>("Max");
			// A new value is drawn on every read, so two consumers of one output get different
			// numbers. Max is excluded, just as in RandomNumGraphNode.
			AddValueOutput<int>("Random", () => { return  UnityEngine.Random.Range(min.value, max.value); });
		}
	}

    [Name("Reset")]

    public class ResetGraphNode : SideExperienceNode
    {
        FlowOutput m_Out;
        protected override void RegisterPorts()
        {
            // Fired from SideExperienceGraph.Reset; that call does nothing when the graph has no
            // Reset node.
            m_Out = AddFlowOutput("Reset");
        }

        public void run()
        {
            m_Out.Call(new Flow(1f));
        }
    }

    [Description("Returns a random weighted value, will return different value on each get")]
    [Category("Side Experience")]
    public sealed class RandomWeightedValue : FlowControlNode
    {
        protected override void RegisterPorts()
        {
            ValueInput<List<WeightedValue>> valeus = AddValueInput<List<WeightedValue>>("Values");
            // Tools.getRandomProperty runs on every read of the output, which is the value field
            // of the entry it returns.
            AddValueOutput<int>("Random", () => { return Tools.getRandomProperty(valeus.value).value; });
        }
    }

    [Description("Returns a random weighted value, will return different value on each get")]
    [Category("Side Experience")]
    public sealed class RandomWeightedSymbol : FlowControlNode
    {
        protected override void RegisterPorts()
        {
            ValueInput<List<WeightedSymbol>> valeus = AddValueInput<List<WeightedSymbol>>("Values");
            // Like RandomWeightedValue, but it outputs the symbol field of the entry returned.
            AddValueOutput<string>("Random", () => { return Tools.getRandomProperty(valeus.value).symbol; });
        }
    }
    public sealed class SetConstantReels : SideExperienceNode
    {
        /// <summary>
        /// Assigned by SideExperienceGraph when the graph starts, so this node must not fire before
        /// then.
        /// </summary>
        public SymbolsGeneratorConstReel symbolsGeneratorConstReel;
        protected override void RegisterPorts()
        {
            FlowOutput _out = AddFlowOutput(string.Empty);
            var name = AddValueInput<string>("Name");
            AddFlowInput(string.Empty, delegate (Flow f) 
            {
                // The Name input is passed as the tag that selects which constant reel definitions
                // the generator uses; the output fires only after this call returns.
                symbolsGeneratorConstReel.SetConstantReelsDefinitionsByTag(name.value);
                _out.Call(f);
            });
        }
    }

    public sealed class ResetConstantReels : SideExperienceNode
    {
        public SymbolsGeneratorConstReel symbolsGeneratorConstReel;
        protected override void RegisterPorts()
        {
            FlowOutput _out = AddFlowOutput(string.Empty);
            AddFlowInput(string.Empty, delegate (Flow f)
             {
                 // Returns the generator to its original reels, undoing any earlier Set Constant
                 // Reels.
                 symbolsGeneratorConstReel.resetReelToOriginalReel();
                 _out.Call(f);
             });
        }
    }


    /// <summary>
    /// Gives every derived node a shared editor category and color; it adds no behavior.
    /// </summary>
    [Category("Side Experience")]
    [Color("E34931")]
    public class SideExperienceNode : FlowControlNode { }

    #endregion
}
