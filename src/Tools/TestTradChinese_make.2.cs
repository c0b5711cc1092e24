using UnityEngine;
using Debugger;

namespace Tools
{
	public partial class TestTradChinese_make
	{
		private class CItem
		{
			public int id;
			public string value1;
			public string value2;

			public CItem (int i, string v1, string v2)
			{
				id = i;
				value1 = v1;
				value2 = v2;
			}
		}
	}
}
