namespace Resources {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Web.Application.StronglyTypedResourceProxyBuilder", "9.0.0.0")]
    internal class RechargeableCardProductView {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal RechargeableCardProductView() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.RechargeableCardProductView", global::System.Reflection.Assembly.Load("App_GlobalResources"));
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string IDS_ErrorMessage_ProductNameRequired {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_ProductNameRequired", resourceCulture);
            }
        }
        
        internal static string IDS_ErrorMessage_SalePriceRequired {
            get {
                return ResourceManager.GetString("IDS_ErrorMessage_SalePriceRequired", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Attribute {
            get {
                return ResourceManager.GetString("IDS_FormField_Attribute", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_BrandCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_BrandCategory", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Category {
            get {
                return ResourceManager.GetString("IDS_FormField_Category", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_CostPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_CostPrice", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Description {
            get {
                return ResourceManager.GetString("IDS_FormField_Description", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Hotsale {
            get {
                return ResourceManager.GetString("IDS_FormField_Hotsale", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Keywords {
            get {
                return ResourceManager.GetString("IDS_FormField_Keywords", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Latest {
            get {
                return ResourceManager.GetString("IDS_FormField_Latest", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_LongDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_LongDescription", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_MarketPrice {
            get {
                return ResourceManager.GetString("IDS_FormField_MarketPrice", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_MetaDescription {
            get {
                return ResourceManager.GetString("IDS_FormField_MetaDescription", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ParticipateInDiscount {
            get {
                return ResourceManager.GetString("IDS_FormField_ParticipateInDiscount", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Points {
            get {
                return ResourceManager.GetString("IDS_FormField_Points", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ProductImage {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductImage", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ProductName {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductName", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ProductName_Help {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductName_Help", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ProductType {
            get {
                return ResourceManager.GetString("IDS_FormField_ProductType", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_PublishOptions {
            get {
                return ResourceManager.GetString("IDS_FormField_PublishOptions", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_PutinStock {
            get {
                return ResourceManager.GetString("IDS_FormField_PutinStock", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Recommended {
            get {
                return ResourceManager.GetString("IDS_FormField_Recommended", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_ReSelectCategory {
            get {
                return ResourceManager.GetString("IDS_FormField_ReSelectCategory", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_SaleOptions {
            get {
                return ResourceManager.GetString("IDS_FormField_SaleOptions", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_SalePrice {
            get {
                return ResourceManager.GetString("IDS_FormField_SalePrice", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_SKU {
            get {
                return ResourceManager.GetString("IDS_FormField_SKU", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_SpecialOffer {
            get {
                return ResourceManager.GetString("IDS_FormField_SpecialOffer", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Stock {
            get {
                return ResourceManager.GetString("IDS_FormField_Stock", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_StockWarn {
            get {
                return ResourceManager.GetString("IDS_FormField_StockWarn", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Supplier {
            get {
                return ResourceManager.GetString("IDS_FormField_Supplier", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Title {
            get {
                return ResourceManager.GetString("IDS_FormField_Title", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Unit {
            get {
                return ResourceManager.GetString("IDS_FormField_Unit", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Upselling {
            get {
                return ResourceManager.GetString("IDS_FormField_Upselling", resourceCulture);
            }
        }
        
        internal static string IDS_FormField_Weight {
            get {
                return ResourceManager.GetString("IDS_FormField_Weight", resourceCulture);
            }
        }
    }
}
