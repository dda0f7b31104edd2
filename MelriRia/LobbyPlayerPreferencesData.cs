/*
 * Keeps three lists of machine tags (recently played, popular and favorites) in
 * PlayerPreferencesWriter. Each list is stored as a JSON string shaped like {"machines":[...]}
 * under its own key. Every change reads the list from the store through getMachines, edits it, and
 * writes it back through setMachines, with no cache in memory. setMachines only sets the string;
 * flushing it to storage is left to a later Save() elsewhere.
 */
using UnityEngine;

using System.Collections.Generic;

namespace MelriRia
{
	public class LobbyPlayerPreferencesData
	{
		private const string RECENT_MACHINES_PLAYED 	= "recentMachinesPlayed";
		private const string POPULAR_MACHINES 			= "popularMachines";
		private const string FAVORITE_MACHINES		 	= "favoriteMachines";

		private int MAX_RECENT_MACHINES = 12;
		
		public LobbyPlayerPreferencesData()
		{}

		/// <summary>
		/// The tag moves to the front. If it is already present it is removed first, so it is never
		/// duplicated. Otherwise, when the list is full at 12, the last entry (the oldest) is
		/// dropped. For example, adding X to a 12-entry list without X removes index 11 and inserts
		/// X at index 0, which keeps 12 entries.
		/// </summary>
		public void addMachineToRecent( string machineTag )
		{
			List<string> recentMachines = getRecentMachinesPlayed();
			
			// Handling corner cases.
			if ( recentMachines.Contains( machineTag ) )
			{
				recentMachines.Remove( machineTag );
			}
			else if ( recentMachines.Count == MAX_RECENT_MACHINES )
			{
				recentMachines.RemoveAt( recentMachines.Count-1 );
			}
			
			// Adding machine at beginning of the list.
			recentMachines.Insert( 0, machineTag );
			
			// Saving.
			setMachines( recentMachines, RECENT_MACHINES_PLAYED );
		}

		/// <summary>
		/// A new favorite is added at the front; a duplicate is ignored, but the list is written
		/// back either way.
		/// </summary>
		public void addMachineToFavorites( string machineTag )
		{
			List<string> favoriteMachines = getFavoriteMachines();
			
			// Adding machine at beginning of the list.
			if ( !favoriteMachines.Contains( machineTag ) )
			{
				favoriteMachines.Insert( 0, machineTag );
			}
			
			// Saving.
			setMachines( favoriteMachines, FAVORITE_MACHINES );
		}
		
		public void removeMachineFromFavorites( string machineTag )
		{
			List<string> favoriteMachines = getFavoriteMachines();
			
			// Removing machine from the list.
			if ( favoriteMachines.Contains( machineTag ) )
			{
				favoriteMachines.Remove( machineTag );
			}
			
			// Saving.
			setMachines( favoriteMachines, FAVORITE_MACHINES );
		}

		public void setPopularMachines( List<string> popularMachines )
		{
			setMachines( popularMachines, POPULAR_MACHINES );
		}
		
		/// <summary>
		/// The tags are written into a JSON array in list order, and that array is wrapped under
		/// the "machines" field that getMachines looks for.
		/// </summary>
		private void setMachines( List<string> machinesList, string machinesKey )
		{
			JSONObject machinesJSON = new JSONObject();
			foreach( string machineTag in machinesList )
			{
				machinesJSON.Add( machineTag );
			}

			JSONObject machinesJSONParent = new JSONObject();
			machinesJSONParent.AddField( "machines", machinesJSON );

			// Saving.
			PlayerPreferencesWriter.SetString( machinesKey, machinesJSONParent.ToString());
		}
		
		public List<string> getRecentMachinesPlayed()
		{
			return getMachines( RECENT_MACHINES_PLAYED );
		}
		
		public List<string> getPopularMachines()
		{
			return getMachines( POPULAR_MACHINES );
		}

		public List<string> getFavoriteMachines()
		{
			return getMachines( FAVORITE_MACHINES );
		}
		
		/// <summary>
		/// The result is an empty list when the key is missing, when the JSON has no "machines"
		/// field, or when that field is JSON null. The check on the string "null" covers a stored
		/// null array.
		/// </summary>
		public List<string> getMachines( string machinesKey )
		{
			List<string> machinesList = new List<string>();

			if ( PlayerPreferencesWriter.HasKey( machinesKey ) )
			{
				string machinesListString = PlayerPreferencesWriter.GetString( machinesKey );
				JSONObject jsonObject = new JSONObject( machinesListString );
				if(jsonObject.HasField("machines"))
				{
					JSONObject machinesJSONArray = jsonObject.GetField("machines");
					if(machinesJSONArray != null && machinesJSONArray.ToString() != "null")
					{
						foreach( JSONObject jsonMachine in machinesJSONArray.list )
						{
							// Each entry is taken through its .str, the plain string value that
							// setMachines stored.
							machinesList.Add(jsonMachine.str);
						}
					}
				}
			}
			
			return machinesList;
		}
	}
}
