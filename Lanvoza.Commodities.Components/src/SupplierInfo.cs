/*
 * Plain data holder for one supplier: id, name, phone numbers, address, contact person and remark.
 * Each property is a get/set pair over its own field with no validation; the integer SupplierId is
 * the same kind of value that ProductInfo and ProductQuery hold as a nullable SupplierId.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 供货商信息
    /// </summary>
    public class SupplierInfo
    {
        /// <summary>
        /// Reads as 0 until assigned, so a new instance carries 0 as its id.
        /// </summary>
        private int supplierId;
        /// <summary>
        /// 供货商编号
        /// </summary>
        public int SupplierId
        {
            get { return this.supplierId; }
            set { this.supplierId = value; }
        }

        private string name;
        /// <summary>
        /// 供货商名称
        /// </summary>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// TelPhone and CellPhone are free strings with no format enforced, and either may be null.
        /// </summary>
        private string telPhone;
        /// <summary>
        /// 固定电话
        /// </summary>
        public string TelPhone
        {
            get { return this.telPhone; }
            set { this.telPhone = value; }
        }

        private string cellPhone;
        /// <summary>
        /// 手机
        /// </summary>
        public string CellPhone
        {
            get { return this.cellPhone; }
            set { this.cellPhone = value; }
        }

        /// <summary>
        /// Address, Contact and Remark are stored as given, with no length limit in this class.
        /// </summary>
        private string address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }

        private string contact;
        /// <summary>
        /// 联系人
        /// </summary>
        public string Contact
        {
            get { return this.contact; }
            set { this.contact = value; }
        }

        private string remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return this.remark; }
            set { this.remark = value; }
        }
    }
}
