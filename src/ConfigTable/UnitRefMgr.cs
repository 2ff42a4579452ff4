/*
 * Holds UnitRef rows in a static dictionary keyed by id. Init fills it from parsed string rows,
 * Deserialize fills it from a TableAsset, and CheckDict loads the Unit asset when the dictionary
 * is still null. Get and the key queries call CheckDict first.
 */
using System;
using System.Collections.Generic;
using Eel.AssetBundles;

#region ConfigTable
namespace ConfigTable
{

	public class UnitRefMgr
	{
		private static Dictionary<int, UnitRef> dict;

		public static void Init(List<List<string>> strss)
		{
			dict = new Dictionary<int, UnitRef>();
			for( int i = 0; i < strss.Count; i++ )
			{
				var unitRef = new UnitRef(strss[i]);
				// A later row with a repeated id replaces the earlier one.
				dict[unitRef.id] = unitRef;
			}
		}

		public static void Serialize(TableAsset tableAsset)
		{
			tableAsset.Serialize(dict);
		}

		public static void Deserialize(TableAsset tableAsset)
		{
			// The cast gives null for any other type, which leaves dict null so CheckDict loads
			// again.
			dict = tableAsset.Deserialize() as Dictionary<int, UnitRef> ;
		}

		public static UnitRef Get(int id)
		{
			CheckDict();
		
			if( dict.ContainsKey(id) ) 
			{
				return dict[id];
			}

			// An unknown id gives null rather than throwing.
			return null;
		}
		
		public static List<int> GetAllKeys()
		{
			CheckDict();
			// The keys are copied, so callers can change the list without touching dict.
			return new List<int>(dict.Keys);
		}
		
		public static List<int> GetKeys( Predicate<int> whichCb )
		{
			return GetAllKeys().FindAll( whichCb );
		}

		private static void CheckDict()
		{
			if (dict == null) {
				string path = string.Format ("{0}/{1}.asset", Eel.AssetBundles.Utility.config.CsvOutputPath, "Unit");
				// Dict is set only inside the load callback.
				SingletonSpawningMonoBehaviour<AssetMgr>.Instance.Load<TableAsset> (path, (string p, TableAsset ta) => {
					dict = ta.Deserialize () as Dictionary<int, UnitRef>;
				}, "");
			}
		}

	}
}
#endregion
