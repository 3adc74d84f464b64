/*
 * Carries the filter and paging values for looking up product consultations together with their
 * replies: a Pagination object, consultation, product and user ids, and a ConsultationReplyType.
 * The class only stores values. Each instance creates its own page object, so Page is non-null
 * unless a caller sets it to null.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class ProductConsultationsAndReplysQuery
    {
        private Pagination page = new Pagination();
        private int consultationId;
        private int productId;
        private int userId;
        private ConsultationReplyType type;

        public ProductConsultationsAndReplysQuery()
        { }
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }
        public int ConsultationId
        {
            get
            {
                return consultationId;
            }
            set
            {
                consultationId = value;
            }
        }
        /// <summary>
        /// Virtual, unlike the other properties, so a subclass can override how the product id is
        /// read or stored.
        /// </summary>
        public virtual int ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }
        public ConsultationReplyType Type
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
            }
        }

        public int UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
            }
        }
    }
}
