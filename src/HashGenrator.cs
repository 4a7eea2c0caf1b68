/*
 * Fingerprints every run of minLinesThreshold consecutive lines of one type. Each window's lines
 * are joined, hashed with MD5 into lowercase hex, and the window's global index is appended to
 * that hash's comma-joined list. The window's type and start line go into parallel lists at that
 * same index, which later steps use to look windows up.
 */
using SourceModel;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace LorviTro
{
    class HashGenrator
    {
        private int minLinesThreshold;
        public HashGenrator(int minLinesThreshold)
        {
            this.minLinesThreshold = minLinesThreshold;
        }
        /// <summary>
        /// hashindex must equal the count of windows already in fileName, because it serves both as
        /// the next list position and as the value stored under the hash.
        /// </summary>
        public void GetHashList(SM_Type type, string[] data,ref  List<SM_Type> fileName, ref Dictionary<string, StringBuilder> hashCodeCollector, ref List<int> startLineNumber,ref int hashindex)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                if (data.Length >= minLinesThreshold)
                {
                    for (int i = 0; i < (data.Length - (minLinesThreshold - 1)); i++)
                    {
                        string ThersholdCode = CodeString(data, i, "");
                        string hashcode = GetMD5Hash(md5Hash, ThersholdCode);
                        StringBuilder duplicatelist;
                        if (hashCodeCollector.TryGetValue(hashcode, out duplicatelist))
                        {
                            hashCodeCollector[hashcode].Append("," + hashindex);
                        }
                        else
                        {
                            StringBuilder initnum = new StringBuilder();
                            initnum.Append(hashindex);
                            hashCodeCollector.Add(hashcode, initnum);
                        }
                        fileName.Add(type);
                        startLineNumber.Add(i + 1);
                        hashindex = hashindex + 1;
                    }
                }
            }
        }
        private string CodeString(string[] data, int i, string ThersholdCode)
        {
            for (int j = i; j < (i + minLinesThreshold); j++)
            {
                ThersholdCode += data[j];
            }
            return ThersholdCode;
        }
        private string GetMD5Hash(MD5 md5Hash, string input)
        {
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }
    }
}
