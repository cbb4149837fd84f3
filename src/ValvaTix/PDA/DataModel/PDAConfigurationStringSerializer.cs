/*
 * Turns a PDAConfiguration's preferences into one '|'-separated string, and builds a
 * PDAConfiguration back from the split pieces.
 */
using System;
using System.Collections;

namespace ValvaTix.PDA.DataModel
{
    public class PDAConfigurationStringSerializer : IToStringSerializer
    {
        #region IToStringSerializer Members

        public string ToStringSerialize(object t)
        {
            PDAConfiguration config = (PDAConfiguration) t;
            string preferences = string.Empty;

            foreach (DictionaryEntry entry in config.Preferences)
                preferences += entry.Key.ToString() + " " + PDAConfiguration.Delimiter + " " + entry.Value.ToString() + "|";

            return preferences;
        }

        public object FromStringDeserialize(string str)
        {
            ArrayList cfg_pairs = new ArrayList();
            // The trailing '|' yields a last empty piece, which is passed on too.
            string[] temp_pairs = str.Split('|');
            
            for (int i = 0; i < temp_pairs.Length; i++)
                cfg_pairs.Add(temp_pairs[i]);
                                       
            return new PDAConfiguration(cfg_pairs);
        }

        #endregion
    }
}
