using System.Collections;

	public static class DataUtil
	{

		/// <summary>
		/// Create a Hashtable by reading in key value pairs from an array, IE, "Hash("amount",new Vector3(0,10,0),"time",5)".
		/// </summary>
		public static Hashtable Hash(params object[] args) {
			Hashtable hashTable = new Hashtable(args.Length / 2);
			// With an odd count the trailing key is dropped: five arguments give two pairs.
			// Duplicate or null keys make Add throw.
			if (args.Length % 2 != 0) {
				UnityEngine.Debug.LogWarning("Tween Error: Hash requires an even number of arguments!");
				for (int i = 0; i < args.Length-2; i += 2) {
                    hashTable.Add(args[i], args[i+1]);
				}
                return hashTable;
			}
            else
            {
				for (int i = 0; i < args.Length-1; i += 2) {
                    hashTable.Add(args[i], args[i+1]);
				}
            }
			return hashTable;
		}

    }
