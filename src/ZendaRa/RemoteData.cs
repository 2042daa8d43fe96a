/*
 * Six integer settings stored in PlayerPrefs under remote_data_ keys. The constructor reads each
 * one with the same default as its field initializer, so a fresh install gives 0 everywhere except
 * middle and end, which are 100. Save writes all six back.
 */
using UnityEngine;

namespace ZendaRa
{
    public class RemoteData
    {
        public int banner = 0;
        public int start = 0;
        public int middle = 100;
        public int end = 100;
        public int cbi = 0;
        public int cbr = 0;

        public RemoteData()
        {
            this.banner = PlayerPrefs.GetInt("remote_data_banner", 0);
            this.start = PlayerPrefs.GetInt("remote_data_start", 0);
            this.middle = PlayerPrefs.GetInt("remote_data_middle", 100);
            this.end = PlayerPrefs.GetInt("remote_data_end", 100);
            this.cbi = PlayerPrefs.GetInt("remote_data_cbi", 0);
            this.cbr = PlayerPrefs.GetInt("remote_data_cbr", 0);
        }

        /// <summary>
        /// Only stages the values; Unity writes PlayerPrefs to storage on PlayerPrefs.Save or on
        /// quit.
        /// </summary>
        public void Save()
        {
            PlayerPrefs.SetInt("remote_data_banner", this.banner);
            PlayerPrefs.SetInt("remote_data_start", this.start);
            PlayerPrefs.SetInt("remote_data_middle", this.middle);
            PlayerPrefs.SetInt("remote_data_end", this.end);
            PlayerPrefs.SetInt("remote_data_cbi", this.cbi);
            PlayerPrefs.SetInt("remote_data_cbr", this.cbr);
        }
    }
}
