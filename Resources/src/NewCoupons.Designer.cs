namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class NewCoupons
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal NewCoupons()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.NewCoupons", typeof(NewCoupons).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string IDS_Button_AddEngagedCouponts
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_AddEngagedCouponts", resourceCulture);
            }
        }

        public static string IDS_Delete_Message
        {
            get
            {
                return ResourceManager.GetString("IDS_Delete_Message", resourceCulture);
            }
        }

        public static string IDS_FormField_SendCouponsToAgent
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_SendCouponsToAgent", resourceCulture);
            }
        }

        public static string IDS_FormField_SendCouponsToEmail
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_SendCouponsToEmail", resourceCulture);
            }
        }

        public static string IDS_FormField_SendCouponsToMember
        {
            get
            {
                return ResourceManager.GetString("IDS_FormField_SendCouponsToMember", resourceCulture);
            }
        }

        public static string IDS_Header_Active
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Active", resourceCulture);
            }
        }

        public static string IDS_Header_Amount
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Amount", resourceCulture);
            }
        }

        public static string IDS_Header_ClosingTime
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_ClosingTime", resourceCulture);
            }
        }

        public static string IDS_Header_CouponName
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_CouponName", resourceCulture);
            }
        }

        public static string IDS_Header_Description
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_Description", resourceCulture);
            }
        }

        public static string IDS_Header_DiscountValue
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_DiscountValue", resourceCulture);
            }
        }

        public static string IDS_Header_EnabledTimes
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_EnabledTimes", resourceCulture);
            }
        }

        public static string IDS_Header_StartTime
        {
            get
            {
                return ResourceManager.GetString("IDS_Header_StartTime", resourceCulture);
            }
        }

        public static string IDS_Message_DeleteCoupons_Success
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteCoupons_Success", resourceCulture);
            }
        }

        public static string IDS_Message_DeleteCoupons_Wrong
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_DeleteCoupons_Wrong", resourceCulture);
            }
        }

        public static string IDS_Message_UnCheck
        {
            get
            {
                return ResourceManager.GetString("IDS_Message_UnCheck", resourceCulture);
            }
        }

        public static string IDS_PageDesc
        {
            get
            {
                return ResourceManager.GetString("IDS_PageDesc", resourceCulture);
            }
        }

        public static string IDS_PageTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_PageTitle", resourceCulture);
            }
        }
    }
}
