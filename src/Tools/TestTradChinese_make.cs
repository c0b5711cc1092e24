/*
 * Loads simplified/traditional character pairs from a JSON table and writes the pairs whose two
 * forms differ to a text file. The static entry point makes a new instance and calls
 * isTradChinese, which runs init and then test2 and returns false. Both writers go to the same
 * fixed path and overwrite it.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Debugger;

namespace Tools
{
    public partial class TestTradChinese_make
    {
		/// <summary>
		/// Holds one table row: its index and the two strings of the pair.
		/// </summary>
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

        /// <summary>
        /// Filled by init; test1 and test2 read it, so they see an empty list unless init ran
        /// first.
        /// </summary>
        List<CItem> _data = new List<CItem>();
        public TestTradChinese_make()
        {
        }
        /// <summary>
        /// A new instance is made on each call, so the table is parsed again every time.
        /// </summary>
        static public bool testTradChinese(string strValue)
        {
            TestTradChinese_make tool = new TestTradChinese_make();
            return tool.isTradChinese(strValue);
        }

        // test zh-tw
        public bool isTradChinese(string strValue)
        {
            init();
            test2();
            return false;
        }

        /// <summary>
        /// Fills _data from the tDictTradChinese table, whose rows pair a simplified character with
        /// its traditional form, e.g. ["万","萬"]. Without the table _data stays empty.
        /// </summary>
        void init()
        {
            // Clearing first keeps repeated calls from adding the rows twice.
            _data.Clear();
            TextAsset asset = DataManager.getAsset("tDictTradChinese");
            if (asset == null)
                return;

            LitJson.JsonData data = LitJson.JsonMapper.ToObject(asset.text);
            for (int i = 0; i < data.Count; ++i)
            {
                _data.Add(new CItem(i, data[i][0].ToString(), data[i][1].ToString()));
            }
        }

        void test1()
        {
            List<int> arrA = new List<int>();
            foreach (CItem item in _data)
            {

                if (item.value1.Equals( item.value2) == false)
                {
                    // Only the first char of the traditional form is kept, as its UTF-16 code
                    // unit; for example "萬" gives 0x842C.
                    arrA.Add(item.value2[0]);
                }
            }
            arrA.Sort();
            int n = arrA.Count;
            StreamWriter writer = new StreamWriter(@"d:\2.txt", false);
            StringBuilder builder = new StringBuilder();
            for(int i=0; i<n; i++)
            {
                // At i = 0 this writes an empty line, so 45 values give a blank line and then
                // lines of 20, 20 and 5.
                if (i % 20 == 0)
                {
                    writer.WriteLine( builder.ToString());
                    builder.Length = 0;
                    
                }
                // X4 pads each code to at least four hex digits.
                builder.AppendFormat("0x{0:X4},", arrA[i]);
            }
            writer.WriteLine(builder.ToString());
            writer.Close();
        }

        void test2()
        {
            // output dif file

            StreamWriter writer = new StreamWriter(@"d:\2.txt", false);
            StringBuilder builder = new StringBuilder();
            foreach (CItem item in _data)
            {

                if (item.value1.Equals(item.value2) == false)
                {
                    // Each differing pair gives one line such as "0x842C,万,萬".
                    builder.AppendFormat("0x{0:X4},{1},{2}\r\n", item.value2[0], item.value1, item.value2);
                }
            }
           
            // WriteLine adds another line break after the last "\r\n", so the file ends with an
            // empty line.
            writer.WriteLine(builder.ToString());
            writer.Close();
        }

    }
}
