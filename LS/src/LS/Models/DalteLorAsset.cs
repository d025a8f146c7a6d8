/*
 * Holds one asset record with its company, machine, user, network and group details, plus a list
 * wrapper that carries a page of such records together with the paging and sort settings. The
 * asset class has no logic of its own, so every value is set from outside.
 */
using System;
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    public class DalteLorAsset

    {

        public DalteLorAsset()
        { }



        public Guid DalteLorAssetID { get; set; }
        public Guid CompanyID { get; set; }
        public string CompanyName { get; set; }
        public string KeyUnique { get; set; }
        public string ComputerUnique { get; set; }
        public string Computer { get; set; }
        public string Domain { get; set; }
        public string Userdomain { get; set; }
        public string Username { get; set; }
        public string UserID { get; set; }
        public string LastknownIP { get; set; }
        public string OScode { get; set; }
        public string SP { get; set; }
        public string Description { get; set; } 
        public string Bias { get; set; }
        public int AssetID { get; set; }
        public bool PartofDomain { get; set; }
        public Guid EchoGroupID { get; set; }
        public DalteLorAssetState Status { get; set; }
        public string DalteLorGroupName { get; set; }
        /// <summary>
        /// Null when no DalteLor time is recorded for the asset.
        /// </summary>
        public DateTime? LastDalteLor { get; set; }
    }


    public class DalteLorAssetList
    {
        public List<DalteLorAsset> Assets;
        public int Total;
        public int Sort;
        public string Order;
        public int Page;

        /// <summary>
        /// Defaults are sort 4, order "ASC" and page 1. Total is stored as passed and is not
        /// computed from Assets, so it can differ from Assets.Count.
        /// </summary>
        public DalteLorAssetList(List<DalteLorAsset> assets, int total, int sort = 4, string order = "ASC", int page = 1)
        {
            // A null list becomes an empty one, so readers can iterate Assets without checking for
            // null.
            Assets = assets ?? new List<DalteLorAsset>();
            Total = total;
            Sort = sort;
            Order = order;
            Page = page;
        }
    }
}
