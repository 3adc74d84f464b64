/*
 * Describes a stored record that links a Qzone open id and its access token key and secret to a
 * user id, mapped to the QzoneOauth data store.
 */
using System;
using Lanvoza.API.Core.Data;
using Lanvoza.API.Core.Data.DataStore;

namespace Lanvoza.QQOpenId
{
    /// <summary>
    /// Every property, not just ID, is flagged as part of the primary key.
    /// </summary>
    [Serializable]
    [DataStore(Name = "QzoneOauth")]
    public class QzoneOauth
    {
        /// <summary> 唯一标识 </summary>
        [DataStore(Name = "ID", PrimaryKey = true)] public Guid ID { get; set; }
        /// <summary> 开放Id </summary>
        [DataStore(Name = "OpenId", PrimaryKey = true)] public string OpenId { get; set; }
        /// <summary> AccessToken </summary>
        [DataStore(Name = "AccessTokenKey", PrimaryKey = true)] public string AccessTokenKey { get; set; }
        /// <summary> AccessTokenSecret </summary>
        [DataStore(Name = "AccessTokenSecret", PrimaryKey = true)] public string AccessTokenSecret { get; set; }
        /// <summary> 用户Id </summary>
        [DataStore(Name = "UserId", PrimaryKey = true)] public Guid UserId { get; set; }
    }

}
