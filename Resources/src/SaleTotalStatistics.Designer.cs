namespace Resources
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    public class SaleTotalStatistics
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal SaleTotalStatistics()
        {
        }
        
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager temp = new ResourceManager("Resources.SaleTotalStatistics", typeof(SaleTotalStatistics).Assembly);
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

        public static string IDS_Button_QuerySaleTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_Button_QuerySaleTotal", resourceCulture);
            }
        }

        public static string IDS_Field_Percentage
        {
            get
            {
                return ResourceManager.GetString("IDS_Field_Percentage", resourceCulture);
            }
        }

        public static string IDS_grdDate
        {
            get
            {
                return ResourceManager.GetString("IDS_grdDate", resourceCulture);
            }
        }

        public static string IDS_grdDay
        {
            get
            {
                return ResourceManager.GetString("IDS_grdDay", resourceCulture);
            }
        }

        public static string IDS_grdPercentage
        {
            get
            {
                return ResourceManager.GetString("IDS_grdPercentage", resourceCulture);
            }
        }

        public static string IDS_grdSaleTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_grdSaleTotal", resourceCulture);
            }
        }

        public static string IDS_Label_AllTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_AllTotal", resourceCulture);
            }
        }

        public static string IDS_Label_MaxTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_MaxTotal", resourceCulture);
            }
        }

        public static string IDS_Label_Month
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Month", resourceCulture);
            }
        }

        public static string IDS_Label_Type
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Type", resourceCulture);
            }
        }

        public static string IDS_Label_Year
        {
            get
            {
                return ResourceManager.GetString("IDS_Label_Year", resourceCulture);
            }
        }

        public static string IDS_Literal_SaleAllAndMax
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SaleAllAndMax", resourceCulture);
            }
        }

        public static string IDS_Literal_SearchTitle
        {
            get
            {
                return ResourceManager.GetString("IDS_Literal_SearchTitle", resourceCulture);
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

        public static string IDS_Talpanel_DaySaleTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_Talpanel_DaySaleTotal", resourceCulture);
            }
        }

        public static string IDS_Talpanel_MonthSaleTotal
        {
            get
            {
                return ResourceManager.GetString("IDS_Talpanel_MonthSaleTotal", resourceCulture);
            }
        }
    }
}
