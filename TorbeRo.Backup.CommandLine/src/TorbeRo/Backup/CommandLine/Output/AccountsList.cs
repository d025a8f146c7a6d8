/*
 * Collects account rows for command-line output together with the MbsUser value; only the Accounts
 * list and MbsUser are data-contract members. Both AddAccountToList overloads end in the one that
 * appends an existing Account, and ClearList empties the rows while leaving MbsUser as it is.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Backup;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class AccountsList
    {

        /// <summary>
        /// Created inline so rows can be added right after construction, without a separate setup
        /// call.
        /// </summary>
        [DataMember]
        public List<Account> Accounts = new List<Account>();

        [DataMember]
        public string MbsUser { get; set; }
        
        
        [DataContract]
        [System.Reflection.Obfuscation]
        public class Account
        {
            [DataMember]
            public Guid Id { get; set; }

            [DataMember]
            public String Name { get; set; }

            [DataMember]
            public String SpaceUsed { get; set; }

            [DataMember]
            public String Error { get; set; }
            
            public Account()
            {
            }

            public Account(Guid id, string name, string spaceused, string error)
            {
                Id = id;
                Name = name;
                SpaceUsed = spaceused;
                Error = error;
            }

        }

        public void AddAccountToList(Guid id, string name, string spaceused, string error)
        {
            Account a = new Account(id, name, spaceused, error);
            AddAccountToList(a);
        }

        /// <summary>
        /// Appends as given with no null or duplicate check, so the same Account can appear twice.
        /// </summary>
        public void AddAccountToList(Account account)
        {
            Accounts.Add(account);
        }

        public void ClearList()
        {
            Accounts.Clear();
        }
    }
}
