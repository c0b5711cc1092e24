// Stand-in for BestHTTP's forms: fields gathered and written as url-encoded text.
using System;
using System.Collections.Generic;
using System.Text;

namespace BestHTTP.Forms
{
    public class HTTPFormBase
    {
        public List<KeyValuePair<string, string>> Fields { get; private set; }

        public void AddField(string fieldName, string value)
        {
            if (Fields == null)
            {
                Fields = new List<KeyValuePair<string, string>>();
            }
            Fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class HTTPUrlEncodedForm : HTTPFormBase
    {
        public byte[] GetData()
        {
            StringBuilder sb = new StringBuilder();
            if (Fields != null)
            {
                foreach (KeyValuePair<string, string> field in Fields)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }
                    sb.Append(Uri.EscapeDataString(field.Key)).Append('=').Append(Uri.EscapeDataString(field.Value ?? string.Empty));
                }
            }
            return Encoding.UTF8.GetBytes(sb.ToString());
        }
    }
}
