/*
 * Keeps the pushed emails in one shared list that the email panel reads to build its rows and
 * edits after server replies. Add skips any entry that Contains already finds, Del drops the first
 * entry with that id, and Close empties the list.
 */
using System;
using System.Collections.Generic;
using ClientProtocol;

namespace ET
{
    public class EmailCache : SingleInstance<EmailCache>
    {
        public List<EmailPush> listEmail;

        public EmailCache()
        {
            listEmail = new List<EmailPush>();
        }

        public void Add(EmailPush data)
        {
            if (!listEmail.Contains(data))
            {

                listEmail.Add(data);
            }
        }

        public void Del(long lId)
        {
            for (int i = 0; i < listEmail.Count; i++)
            {
                if (listEmail[i].lId == lId)
                {
                    listEmail.RemoveAt(i);
                    return;
                }
            }
        }

        public void Close()
        {
            listEmail.Clear();
        }
        
    }
}
