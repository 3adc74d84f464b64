namespace Resources
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public class Logs
    {

        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Logs()
        {
        }


        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Resources.Logs", typeof(Logs).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static string IDS_Log_AddAgentInTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddAgentInTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_AddBalanceDetails
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddBalanceDetails", resourceCulture);
            }
        }

        public static string IDS_Log_AddBalanceFreezeDetails
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddBalanceFreezeDetails", resourceCulture);
            }
        }

        public static string IDS_Log_AddMemberInTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddMemberInTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductAttribute", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductExtendCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductExtendCategory", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductImages
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductImages", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductListItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductListItem", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductLookupItem", resourceCulture);
            }
        }

        public static string IDS_Log_AddProductLookupItemOption
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddProductLookupItemOption", resourceCulture);
            }
        }

        public static string IDS_Log_AddRelatedProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_AddRelatedProduct", resourceCulture);
            }
        }

        public static string IDS_Log_CreateAffiche
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateAffiche", resourceCulture);
            }
        }

        public static string IDS_Log_CreateAgentialRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateAgentialRank", resourceCulture);
            }
        }

        public static string IDS_Log_CreateArticle
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateArticle", resourceCulture);
            }
        }

        public static string IDS_Log_CreateArticleCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateArticleCategory", resourceCulture);
            }
        }

        public static string IDS_Log_CreateAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateAttribute", resourceCulture);
            }
        }

        public static string IDS_Log_CreateAttributeLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateAttributeLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_CreateAttributeLookupListItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateAttributeLookupListItem", resourceCulture);
            }
        }

        public static string IDS_Log_CreateBrand
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateBrand", resourceCulture);
            }
        }

        public static string IDS_Log_CreateCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateCategory", resourceCulture);
            }
        }

        public static string IDS_Log_CreateCoupon
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateCoupon", resourceCulture);
            }
        }

        public static string IDS_Log_CreateCurrency
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateCurrency", resourceCulture);
            }
        }

        public static string IDS_Log_CreateCustomerLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateCustomerLookupItem", resourceCulture);
            }
        }

        public static string IDS_Log_CreateCustomerLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateCustomerLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_CreateFriendlyLink
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateFriendlyLink", resourceCulture);
            }
        }

        public static string IDS_Log_CreateGift
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateGift", resourceCulture);
            }
        }

        public static string IDS_Log_CreateHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateHelp", resourceCulture);
            }
        }

        public static string IDS_Log_CreateHelpCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateHelpCategory", resourceCulture);
            }
        }

        public static string IDS_Log_CreateImageType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateImageType", resourceCulture);
            }
        }

        public static string IDS_Log_CreateMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateMemberRank", resourceCulture);
            }
        }

        public static string IDS_Log_CreatePriceTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreatePriceTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_CreateProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateProduct", resourceCulture);
            }
        }

        public static string IDS_Log_CreateProductList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateProductList", resourceCulture);
            }
        }

        public static string IDS_Log_CreateProductTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateProductTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_CreatePromote
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreatePromote", resourceCulture);
            }
        }

        public static string IDS_Log_CreateRelatedType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateRelatedType", resourceCulture);
            }
        }

        public static string IDS_Log_CreateSupplier
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateSupplier", resourceCulture);
            }
        }

        public static string IDS_Log_CreateUpdateCurrency
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_CreateUpdateCurrency", resourceCulture);
            }
        }

        public static string IDS_Log_DealBalanceDrawRequest
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DealBalanceDrawRequest", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAffiche
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAffiche", resourceCulture);
            }
        }

        public static string IDS_Log_Deleteaffiches
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_Deleteaffiches", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAgentialRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAgentialRank", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAgentInTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAgentInTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteArticle
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteArticle", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteArticleCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteArticleCategory", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAttribute", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAttributeLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAttributeLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteAttributeLookupListItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteAttributeLookupListItem", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteBrand
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteBrand", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCategory", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCoupon
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCoupon", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCoupons
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCoupons", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCurrency
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCurrency", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCurrencys
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCurrencys", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCustomerLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCustomerLookupItem", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCustomerLookupItems
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCustomerLookupItems", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCustomerLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCustomerLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteCustomerLookupLists
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteCustomerLookupLists", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteFriendlyLink
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteFriendlyLink", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteFriendlyLinks
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteFriendlyLinks", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteGift
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteGift", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteHelp", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteHelpCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteHelpCategory", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteImageType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteImageType", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteImageTypes
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteImageTypes", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteIntegrationForum
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteIntegrationForum", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteMemberInTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteMemberInTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteMemberRank", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteOrder", resourceCulture);
            }
        }

        public static string IDS_Log_DeletePriceTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeletePriceTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_DeletePriceTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeletePriceTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteProduct", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteProductList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteProductList", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteProductMessage
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteProductMessage", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteProductTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteProductTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteProductTemplets
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteProductTemplets", resourceCulture);
            }
        }

        public static string IDS_Log_DeletePromote
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeletePromote", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteRelatedType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteRelatedType", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteRelatedTypes
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteRelatedTypes", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteReview
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteReview", resourceCulture);
            }
        }

        public static string IDS_Log_DeleteSupplier
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_DeleteSupplier", resourceCulture);
            }
        }

        public static string IDS_Log_OffShelf
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_OffShelf", resourceCulture);
            }
        }

        public static string IDS_Log_PromoteSalesAddGift
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_PromoteSalesAddGift", resourceCulture);
            }
        }

        public static string IDS_Log_PromoteSalesDeleteGift
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_PromoteSalesDeleteGift", resourceCulture);
            }
        }

        public static string IDS_Log_PromoteSalesProductAdd
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_PromoteSalesProductAdd", resourceCulture);
            }
        }

        public static string IDS_Log_PromoteSalesProductDelete
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_PromoteSalesProductDelete", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductAttribute", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductExtendCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductExtendCategory", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductImages
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductImages", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductListItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductListItem", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductLookupItem", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveProductLookupItemOption
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveProductLookupItemOption", resourceCulture);
            }
        }

        public static string IDS_Log_RemoveRelatedProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_RemoveRelatedProduct", resourceCulture);
            }
        }

        public static string IDS_Log_SetAgentialRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetAgentialRank", resourceCulture);
            }
        }

        public static string IDS_Log_SetMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetMemberRank", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductAgentPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductAgentPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductLookupListAgentPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductLookupListAgentPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductLookupListMemberPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductLookupListMemberPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductLookupListTempletPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductLookupListTempletPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductMemberPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductMemberPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetProductTempletPrice
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetProductTempletPrice", resourceCulture);
            }
        }

        public static string IDS_Log_SetTempletAgents
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetTempletAgents", resourceCulture);
            }
        }

        public static string IDS_Log_SetTempletMembers
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_SetTempletMembers", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAffiche
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAffiche", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAgentialRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAgentialRank", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAgentsRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAgentsRank", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateArticle
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateArticle", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateArticleCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateArticleCategory", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAttribute
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAttribute", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAttributeLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAttributeLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateAttributeLookupListItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateAttributeLookupListItem", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateBrand
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateBrand", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateCategory", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateCoupon
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateCoupon", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateCurrency
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateCurrency", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateCustomerLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateCustomerLookupItem", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateCustomerLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateCustomerLookupList", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateEmailTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateEmailTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateFriendlyLink
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateFriendlyLink", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateGift
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateGift", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateHelp
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateHelp", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateHelpCategory
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateHelpCategory", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateImageType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateImageType", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateMemberRank", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateMembersRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateMembersRank", resourceCulture);
            }
        }

        public static string IDS_Log_UpdatePriceTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdatePriceTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateProduct
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateProduct", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateProductList
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateProductList", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateProductTemplet
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateProductTemplet", resourceCulture);
            }
        }

        public static string IDS_Log_UpdatePromote
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdatePromote", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateRelatedType
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateRelatedType", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateSettings
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateSettings", resourceCulture);
            }
        }

        public static string IDS_Log_UpdateSupplier
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpdateSupplier", resourceCulture);
            }
        }

        public static string IDS_Log_UpShelf
        {
            get
            {
                return ResourceManager.GetString("IDS_Log_UpShelf", resourceCulture);
            }
        }

        public static string IDS_Logs_AddRemarkOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_AddRemarkOrder", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateLogistics
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateLogistics", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateOrderLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateOrderLookupItem", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateOrderLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateOrderLookupList", resourceCulture);
            }
        }

        public static string IDS_Logs_CreatePaymentMode
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreatePaymentMode", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateShippingFormula
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateShippingFormula", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateShippingModeRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateShippingModeRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_CreateShippingModes
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_CreateShippingModes", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteLogistics
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteLogistics", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteMemberRank
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteMemberRank", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteMemberRanks
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteMemberRanks", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteOrderLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteOrderLookupItem", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteOrderLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteOrderLookupList", resourceCulture);
            }
        }

        public static string IDS_Logs_DeletePaymentMode
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeletePaymentMode", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteRemarkOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteRemarkOrder", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteShippingFormula
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteShippingFormula", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteShippingFormulas
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteShippingFormulas", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteShippingModeRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteShippingModeRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_DeleteShippingModes
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_DeleteShippingModes", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersAcceptRefund
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersAcceptRefund", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersCloseOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersCloseOrder", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersConfirmOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersConfirmOrder", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersConfirmPay
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersConfirmPay", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersPackGoods
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersPackGoods", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersRejectRefund
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersRejectRefund", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersSendGoods
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersSendGoods", resourceCulture);
            }
        }

        public static string IDS_Logs_OrdersUpdateAmount
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_OrdersUpdateAmount", resourceCulture);
            }
        }

        public static string IDS_Logs_UpDateLogistics
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpDateLogistics", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateOrderLookupItem
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateOrderLookupItem", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateOrderLookupList
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateOrderLookupList", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdatePaymentMode
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdatePaymentMode", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateRemarkOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateRemarkOrder", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateShippingModeRegions
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateShippingModeRegions", resourceCulture);
            }
        }

        public static string IDS_Logs_UpdateShippingModes
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_UpdateShippingModes", resourceCulture);
            }
        }

        public static string IDS_Logs_WordOrder
        {
            get
            {
                return ResourceManager.GetString("IDS_Logs_WordOrder", resourceCulture);
            }
        }
    }
}
