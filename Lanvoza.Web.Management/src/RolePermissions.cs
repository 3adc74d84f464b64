/*
 * Runs a two-request cycle for one role's permission page. On the first GET, AttachChildControls
 * binds the checkboxes and both save buttons, parses the role id from the URL, shows the role's
 * name and calls LoadData, which sets each box from the role's stored numbers. On the postback
 * from either button, the same binding runs but loading is skipped. btnSet_Click then calls
 * PermissionsSet to build the number list from the posted ticks, stores it and redirects to a new
 * GET with Status=1. The checkbox fields are the only state the load and save paths share, so each
 * box's number must be the same in both paths.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Admin control for editing one role's permissions. The role comes from the "roleId" query
    /// value. Each permission checkbox stands for one fixed permission number. LoadData ticks the
    /// boxes from the stored numbers, and PermissionsSet writes the ticked ones back as a
    /// comma-separated list. ParseChildren(true) makes nested markup be read as properties rather
    /// than as child controls.
    /// </summary>
    [AdministerCheck(true), ParseChildren(true)]
    public class RolePermissions : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Each CheckBox field holds the template control that AttachChildControls finds under the
        /// same id. Each box read by LoadData and written by PermissionsSet stands for one
        /// permission number. The field order here does not follow those numbers, so look up a
        /// box's number in those two methods rather than working it out from this list.
        /// </summary>
        private CheckBox cbAccountSummary;
        private CheckBox cbAdvPositions;
        private CheckBox cbAfficheList;
        private CheckBox cbAgentialRanks;
        private CheckBox cbAgentialRanksAdd;
        private CheckBox cbAgentialRanksDelete;
        private CheckBox cbAgentialRanksEdit;
        private CheckBox cbAgentialRanksView;
        private CheckBox cbAll;
        private CheckBox cbArticleCategories;
        private CheckBox cbArticleList;
        private CheckBox cbAreas;
        private CheckBox cbBalanceDetails;
        private CheckBox cbBalanceDetailsStatistics;
        private CheckBox cbBalanceDrawRequest;
        private CheckBox cbBalanceDrawRequestStatistics;
        private CheckBox cbBalanceFreezeDetails;
        private CheckBox cbBrandCategories;
        /// <summary>
        /// Holds the wrapper that ButtonManager.Create returns for the control with id btnSet, not
        /// that control itself, so only the members of IButton can be used through it.
        /// </summary>
        private IButton btnSet;
        private IButton btnSetTop;
        private CheckBox cbCnzzStatistics;
        private CheckBox cbCnzzStatisticsSet;
        private CheckBox cbCoupons;
        private CheckBox cbCreateShippingMode;
        private CheckBox cbCurrencys;
        private CheckBox cbContent;
        private CheckBox cbDateTimeSettings;
        private CheckBox cbDeductRequestDetails;
        private CheckBox cbEmailSettings;
        private CheckBox cbEmailTemplets;
        private CheckBox cbEmailToUser;
        private CheckBox cbAddArticle;
        private CheckBox cbAddAffiche;
        private CheckBox cbAddCoupon;
        private CheckBox cbAddGift;
        private CheckBox cbAddHelp;
        private CheckBox cbAddPaymentMode;
        private CheckBox cbFeedBack;
        private CheckBox cbFriendlyLinks;
        private CheckBox cbGifts;
        private CheckBox cbHelpCategories;
        private CheckBox cbHelpList;
        private CheckBox cbIntegrationForum;
        private CheckBox cbManageLeaveComments;
        private CheckBox cbManageHotKeywords;
        private CheckBox cbManageMembers;
        private CheckBox cbManageMembersAdd;
        private CheckBox cbManageMembersDelete;
        private CheckBox cbManageMembersEdit;
        private CheckBox cbManageMembersUp;
        private CheckBox cbManageMembersView;
        private CheckBox cbManageOrder;
        private CheckBox cbManageOrderConfirm;
        private CheckBox cbManageOrderDelete;
        private CheckBox cbManageOrderEdit;
        private CheckBox cbManageOrderFinished;
        private CheckBox cbManageOrderRefund;
        private CheckBox cbManageOrderRemark;
        private CheckBox cbManageOrderSendedGoods;
        private CheckBox cbManageOrderSendingGoods;
        private CheckBox cbManageOrderView;
        private CheckBox cbManageOrderWords;
        private CheckBox cbManageProducts;
        private CheckBox cbManageProductsAdd;
        private CheckBox cbManageProductsDelete;
        private CheckBox cbManageProductsDown;
        private CheckBox cbManageProductsEdit;
        private CheckBox cbManageProductsUp;
        private CheckBox cbManageProductsView;
        private CheckBox cbManageAgents;
        private CheckBox cbManageAgentsAdd;
        private CheckBox cbManageAgentsDelete;
        private CheckBox cbManageAgentsEdit;
        private CheckBox cbManageAgentsView;
        private CheckBox cbManageThemes;
        private CheckBox cbManageCategories;
        private CheckBox cbManageCategoriesAdd;
        private CheckBox cbManageCategoriesDelete;
        private CheckBox cbManageCategoriesEdit;
        private CheckBox cbManageCategoriesView;
        private CheckBox cbManageUsers;
        private CheckBox cbMemberRanks;
        private CheckBox cbMemberRanksAdd;
        private CheckBox cbMemberRanksDelete;
        private CheckBox cbMemberRanksEdit;
        private CheckBox cbMemberRanksView;
        private CheckBox cbReCharge;
        private CheckBox cbReceivedMessages;
        private CheckBox cbRegions;
        private CheckBox cbReport;
        private CheckBox cbSales;
        private CheckBox cbSalesSettings;
        private CheckBox cbSaleList;
        private CheckBox cbSaleTargetAnalyse;
        private CheckBox cbSaleTotalStatistics;
        private CheckBox cbMemberRanking;
        private CheckBox cbUserStatistics;
        private CheckBox cbProductSaleRanking;
        private CheckBox cbProductSaleStatistics;
        private CheckBox cbUserOrderStatistics;
        private CheckBox cbOrderLookupLists;
        private CheckBox cbOpenIdServices;
        private CheckBox cbPriceChange;
        private CheckBox cbPaymentModes;
        private CheckBox cbProductConsultationsManage;
        private CheckBox cbProductImport;
        private CheckBox cbProductExport;
        private CheckBox cbProductReviewsManage;
        private CheckBox cbProductUnclassified;
        private CheckBox cbProductTypes;
        private CheckBox cbProductTypesAdd;
        private CheckBox cbProductTypesDelete;
        private CheckBox cbProductTypesEdit;
        private CheckBox cbProductTypesView;
        private CheckBox cbProductCatalog;
        private CheckBox cbProductBatchUpload;
        private CheckBox cbPromote;
        private CheckBox cbPromoteSales;
        private CheckBox cbPromoteAdd;
        /// <summary>
        /// A Literal writes its Text out as it is, with no surrounding element. This class sets it
        /// only on a first request whose roleId matches the GUID pattern, and otherwise leaves it
        /// as the template set it.
        /// </summary>
        private Literal lblRoleName;
        private CheckBox cbOnlineService;
        private CheckBox cbSendedMessages;
        private CheckBox cbSendMessage;
        private CheckBox cbSetCategoriesThemes;
        private CheckBox cbShippingModes;
        private CheckBox cbShop;
        private CheckBox cbSiteContent;
        private CheckBox cbSummary;
        private CheckBox cbSuppliers;
        private CheckBox cbTQOnlineServerSet;
        private CheckBox cbVotes;
        private CheckBox cbWebTool;

        /// <summary>
        /// Every id looked up here must exist in the template. A missing one leaves its field null
        /// through the cast, and LoadData or PermissionsSet then fails when it reads Checked.
        /// </summary>
        protected override void AttachChildControls()
        {
            //all
            cbAll = (CheckBox)FindControl("cbAll");
            //统计
            cbSummary = (CheckBox)FindControl("cbSummary");
            //shop
            cbShop = (CheckBox)FindControl("cbShop");

            // cbSummary and the boxes from cbSiteContent to cbManageHotKeywords make up the 1000
            // group. cbSummary is 1000, and the nine boxes bound here, in this order, take 1001 to
            // 1009 in both LoadData and PermissionsSet.
            cbSiteContent = (CheckBox)FindControl("cbSiteContent");

            cbDateTimeSettings = (CheckBox)FindControl("cbDateTimeSettings");

            cbOnlineService = (CheckBox)FindControl("cbOnlineService");

            cbTQOnlineServerSet = (CheckBox)FindControl("cbTQOnlineServerSet");

            cbVotes = (CheckBox)FindControl("cbVotes");

            cbAdvPositions = (CheckBox)FindControl("cbAdvPositions");

            cbFriendlyLinks = (CheckBox)FindControl("cbFriendlyLinks");

            cbManageThemes = (CheckBox)FindControl("cbManageThemes");

            cbManageHotKeywords = (CheckBox)FindControl("cbManageHotKeywords");

            //商品
            cbProductCatalog = (CheckBox)FindControl("cbProductCatalog");

            // cbProductTypes is a group box without a number. Its View, Add, Edit and Delete boxes
            // take 2001 to 2004.
            cbProductTypes = (CheckBox)FindControl("cbProductTypes");
            cbProductTypesView = (CheckBox)FindControl("cbProductTypesView");

            cbProductTypesAdd = (CheckBox)FindControl("cbProductTypesAdd");
            cbProductTypesEdit = (CheckBox)FindControl("cbProductTypesEdit");
            cbProductTypesDelete = (CheckBox)FindControl("cbProductTypesDelete");

            // The category boxes take 2005 to 2008, in View, Add, Edit, Delete order.
            cbManageCategories = (CheckBox)FindControl("cbManageCategories");
            cbManageCategoriesView = (CheckBox)FindControl("cbManageCategoriesView");

            cbManageCategoriesAdd = (CheckBox)FindControl("cbManageCategoriesAdd");
            cbManageCategoriesEdit = (CheckBox)FindControl("cbManageCategoriesEdit");
            cbManageCategoriesDelete = (CheckBox)FindControl("cbManageCategoriesDelete");

            // Category themes, price change and the unclassified product box take 2009, 2010 and
            // 2011. That places them between the category boxes at 2005 to 2008 and the product
            // boxes, which start at 2012.
            cbSetCategoriesThemes = (CheckBox)FindControl("cbSetCategoriesThemes");

            cbPriceChange = (CheckBox)FindControl("cbPriceChange");

            cbProductUnclassified = (CheckBox)FindControl("cbProductUnclassified");
            cbManageProducts = (CheckBox)FindControl("cbManageProducts");
            // The product View, Add, Edit and Delete boxes take 2012 to 2015 in the order they are
            // bound here. Up and Down are bound next, in that order, yet Down is 2016 and Up is
            // 2017.
            cbManageProductsView = (CheckBox)FindControl("cbManageProductsView");

            cbManageProductsAdd = (CheckBox)FindControl("cbManageProductsAdd");
            cbManageProductsEdit = (CheckBox)FindControl("cbManageProductsEdit");
            cbManageProductsDelete = (CheckBox)FindControl("cbManageProductsDelete");

            cbManageProductsUp = (CheckBox)FindControl("cbManageProductsUp");
            cbManageProductsDown = (CheckBox)FindControl("cbManageProductsDown");

            // Batch upload, brand categories and suppliers take 2018, 2019 and 2020, right after
            // the Up/Down pair.
            cbProductBatchUpload = (CheckBox)FindControl("cbProductBatchUpload");

            cbBrandCategories = (CheckBox)FindControl("cbBrandCategories");

            cbSuppliers = (CheckBox)FindControl("cbSuppliers");

            // Export is bound before Import, but Import holds the lower number: Import is 2021 and
            // Export is 2022. These two end the 2000 group.
            cbProductExport = (CheckBox)FindControl("cbProductExport");
            cbProductImport = (CheckBox)FindControl("cbProductImport");

            //会员
            cbManageUsers = (CheckBox)FindControl("cbManageUsers");

            // The agential rank boxes take 3001 to 3004, and the agent boxes below take 3005 to
            // 3008.
            cbAgentialRanks = (CheckBox)FindControl("cbAgentialRanks");
            cbAgentialRanksView = (CheckBox)FindControl("cbAgentialRanksView");

            cbAgentialRanksAdd = (CheckBox)FindControl("cbAgentialRanksAdd");
            cbAgentialRanksEdit = (CheckBox)FindControl("cbAgentialRanksEdit");
            cbAgentialRanksDelete = (CheckBox)FindControl("cbAgentialRanksDelete");

            cbManageAgents = (CheckBox)FindControl("cbManageAgents");
            cbManageAgentsView = (CheckBox)FindControl("cbManageAgentsView");

            cbManageAgentsAdd = (CheckBox)FindControl("cbManageAgentsAdd");
            cbManageAgentsEdit = (CheckBox)FindControl("cbManageAgentsEdit");
            cbManageAgentsDelete = (CheckBox)FindControl("cbManageAgentsDelete");

            //会员设置
            cbSalesSettings = (CheckBox)FindControl("cbSalesSettings");

            // The member rank boxes take 3012 to 3015. The member boxes from View to Up take 3016
            // to 3020.
            cbMemberRanks = (CheckBox)FindControl("cbMemberRanks");
            cbMemberRanksView = (CheckBox)FindControl("cbMemberRanksView");

            cbMemberRanksAdd = (CheckBox)FindControl("cbMemberRanksAdd");
            cbMemberRanksEdit = (CheckBox)FindControl("cbMemberRanksEdit");
            cbMemberRanksDelete = (CheckBox)FindControl("cbMemberRanksDelete");
            cbManageMembers = (CheckBox)FindControl("cbManageMembers");
            cbManageMembersView = (CheckBox)FindControl("cbManageMembersView");

            cbManageMembersAdd = (CheckBox)FindControl("cbManageMembersAdd");
            cbManageMembersEdit = (CheckBox)FindControl("cbManageMembersEdit");
            cbManageMembersDelete = (CheckBox)FindControl("cbManageMembersDelete");
            cbManageMembersUp = (CheckBox)FindControl("cbManageMembersUp");
            // The seven balance and account boxes, from cbBalanceDetails to cbOpenIdServices, take
            // 3021 to 3027 in the order they are bound here. That run follows the member Up box at
            // 3020.
            cbBalanceDetails = (CheckBox)FindControl("cbBalanceDetails");
            cbBalanceDrawRequest = (CheckBox)FindControl("cbBalanceDrawRequest");
            cbBalanceFreezeDetails = (CheckBox)FindControl("cbBalanceFreezeDetails");
            cbAccountSummary = (CheckBox)FindControl("cbAccountSummary");
            cbReCharge = (CheckBox)FindControl("cbReCharge");
            cbDeductRequestDetails = (CheckBox)FindControl("cbDeductRequestDetails");
            cbOpenIdServices = (CheckBox)FindControl("cbOpenIdServices");


            //订单
            cbSales = (CheckBox)FindControl("cbSales");

            // The order boxes take numbers in the 9001 to 9011 range. This group continues through
            // regions and areas, up to 9018.
            cbManageOrder = (CheckBox)FindControl("cbManageOrder");
            // The order boxes are bound View, Delete, Edit, Confirm and onward. View is 9001,
            // Delete is 9003 and Edit is 9002. From Confirm to Words the numbers climb by one,
            // from 9004 to 9010.
            cbManageOrderView = (CheckBox)FindControl("cbManageOrderView");
            cbManageOrderDelete = (CheckBox)FindControl("cbManageOrderDelete");
            cbManageOrderEdit = (CheckBox)FindControl("cbManageOrderEdit");
            cbManageOrderConfirm = (CheckBox)FindControl("cbManageOrderConfirm");
            cbManageOrderSendingGoods = (CheckBox)FindControl("cbManageOrderSendingGoods");
            cbManageOrderSendedGoods = (CheckBox)FindControl("cbManageOrderSendedGoods");
            cbManageOrderFinished = (CheckBox)FindControl("cbManageOrderFinished");
            cbManageOrderRefund = (CheckBox)FindControl("cbManageOrderRefund");
            cbManageOrderRemark = (CheckBox)FindControl("cbManageOrderRemark");
            cbManageOrderWords = (CheckBox)FindControl("cbManageOrderWords");

            // Order lookup lists take 9011 and currencies take 9012. They sit after the order
            // boxes and before the payment pair.
            cbOrderLookupLists = (CheckBox)FindControl("cbOrderLookupLists");

            cbCurrencys = (CheckBox)FindControl("cbCurrencys");

            // The payment pair takes 9013 and 9014, and the shipping pair takes 9015 and 9016. In
            // each pair the add box is bound first.
            cbAddPaymentMode = (CheckBox)FindControl("cbAddPaymentMode");
            cbPaymentModes = (CheckBox)FindControl("cbPaymentModes");

            cbCreateShippingMode = (CheckBox)FindControl("cbCreateShippingMode");
            cbShippingModes = (CheckBox)FindControl("cbShippingModes");

            cbRegions = (CheckBox)FindControl("cbRegions");
            cbAreas = (CheckBox)FindControl("cbAreas");


            // The promotion boxes take numbers in the 4000s, even though they are found among the
            // order boxes.
            cbPromote = (CheckBox)FindControl("cbPromote");

            // Gifts hold 4001 and 4002, promotion sales 4003 and 4004, and coupons 4005 and 4006.
            // Each pair is bound with its add box first.
            cbAddGift = (CheckBox)FindControl("cbAddGift");
            cbGifts = (CheckBox)FindControl("cbGifts");

            cbPromoteAdd = (CheckBox)FindControl("cbPromoteAdd");
            cbPromoteSales = (CheckBox)FindControl("cbPromoteSales");

            cbAddCoupon = (CheckBox)FindControl("cbAddCoupon");
            cbCoupons = (CheckBox)FindControl("cbCoupons");

            //内容
            cbContent = (CheckBox)FindControl("cbContent");

            // The content boxes take 5001 to 5008. The affiche pair is 5001 and 5002, help
            // categories is 5003, and the help pair is 5004 and 5005. Article categories is 5006
            // and the article pair is 5007 and 5008.
            cbAddAffiche = (CheckBox)FindControl("cbAddAffiche");
            cbAfficheList = (CheckBox)FindControl("cbAfficheList");

            cbHelpCategories = (CheckBox)FindControl("cbHelpCategories");

            cbAddHelp = (CheckBox)FindControl("cbAddHelp");
            cbHelpList = (CheckBox)FindControl("cbHelpList");

            cbArticleCategories = (CheckBox)FindControl("cbArticleCategories");

            cbAddArticle = (CheckBox)FindControl("cbAddArticle");
            cbArticleList = (CheckBox)FindControl("cbArticleList");
            //客户服务
            cbFeedBack = (CheckBox)FindControl("cbFeedBack");

            // The customer service boxes take 6001 to 6006, in the order saved by PermissionsSet.
            cbProductConsultationsManage = (CheckBox)FindControl("cbProductConsultationsManage");
            cbProductReviewsManage = (CheckBox)FindControl("cbProductReviewsManage");

            cbReceivedMessages = (CheckBox)FindControl("cbReceivedMessages");
            cbSendedMessages = (CheckBox)FindControl("cbSendedMessages");
            cbSendMessage = (CheckBox)FindControl("cbSendMessage");

            cbManageLeaveComments = (CheckBox)FindControl("cbManageLeaveComments");

            //设置
            cbWebTool = (CheckBox)FindControl("cbWebTool");

            // The email, statistics-set and forum boxes take 7001 to 7006.
            cbEmailSettings = (CheckBox)FindControl("cbEmailSettings");
            cbEmailTemplets = (CheckBox)FindControl("cbEmailTemplets");
            cbEmailToUser = (CheckBox)FindControl("cbEmailToUser");

            cbCnzzStatisticsSet = (CheckBox)FindControl("cbCnzzStatisticsSet");

            cbCnzzStatistics = (CheckBox)FindControl("cbCnzzStatistics");

            cbIntegrationForum = (CheckBox)FindControl("cbIntegrationForum");

            // The statistics boxes take numbers in the 8000s, and the two commented ones are 8005
            // and 8006.
            this.cbReport = (CheckBox)this.FindControl("cbReport");

            // The sale total, user order, sale list and sale target boxes take 8001 to 8004 in the
            // order they are bound here.
            this.cbSaleTotalStatistics = (CheckBox)this.FindControl("cbSaleTotalStatistics");
            this.cbUserOrderStatistics = (CheckBox)this.FindControl("cbUserOrderStatistics");
            this.cbSaleList = (CheckBox)this.FindControl("cbSaleList");
            this.cbSaleTargetAnalyse = (CheckBox)this.FindControl("cbSaleTargetAnalyse");
            //账变统计
            this.cbBalanceDetailsStatistics = (CheckBox)this.FindControl("cbBalanceDetailsStatistics");
            //提现统计
            this.cbBalanceDrawRequestStatistics = (CheckBox)this.FindControl("cbBalanceDrawRequestStatistics");

            // Member ranking takes 8007. User statistics, product sale ranking and product sale
            // statistics follow at 8008, 8009 and 8010.
            this.cbMemberRanking = (CheckBox)this.FindControl("cbMemberRanking");

            this.cbUserStatistics = (CheckBox)this.FindControl("cbUserStatistics");
            this.cbProductSaleRanking = (CheckBox)this.FindControl("cbProductSaleRanking");
            this.cbProductSaleStatistics = (CheckBox)this.FindControl("cbProductSaleStatistics");
            

            // FindControl returns Control, so this cast throws InvalidCastException if the
            // template gives lblRoleName another control type. A missing id gives null instead.
            this.lblRoleName = (Literal)this.FindControl("lblRoleName");
            // The buttons are wrapped by ButtonManager.Create and then used only through
            // IButton.Click.
            this.btnSet = ButtonManager.Create(this.FindControl("btnSet"));
            this.btnSetTop = ButtonManager.Create(this.FindControl("btnSetTop"));
            // Both the top button and the bottom button save through the same handler, so either
            // one stores the whole form.
            this.btnSet.Click += new EventHandler(this.btnSet_Click);
            // Delegates are not kept across requests. The handlers must therefore be attached on
            // every request, postbacks included, for a click to reach btnSet_Click.
            this.btnSetTop.Click += new EventHandler(this.btnSet_Click);
            // The checkboxes are filled only on the first request. On a postback they must keep
            // the ticks the user sent, because loading here would overwrite them before
            // btnSet_Click reads them.
            if (!this.Page.IsPostBack)
            {
                // The Guid constructor throws ArgumentNullException when roleId is absent, and
                // FormatException when the text is not in a Guid format it accepts. Such a request
                // stops here, before the pattern check and before LoadData.
                Guid roleId = new Guid(this.Page.Request.QueryString["roleId"]);
                // The role name is looked up and shown only when the query value matches the GUID
                // pattern, case-insensitively. Otherwise the label keeps its template text.
                if (Regex.IsMatch(this.Page.Request.QueryString["roleId"].ToString(), "[A-Z0-9]{8}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{12}", RegexOptions.IgnoreCase))
                {
                    // The pattern has no ^ or $ anchors, so IsMatch also succeeds when the
                    // 8-4-4-4-12 shape sits inside a longer value, such as one wrapped in braces.
                    // GetRole then uses the Guid parsed above, and the label takes the Name of the
                    // role it returns.
                    Role role = Lanvoza.SystemServices.Roles.GetRole(roleId);
                    this.lblRoleName.Text = role.Name;
                }
                // Status=1 is appended by btnSet_Click after a save. It makes the reloaded page
                // show the success message once.
                if (this.Page.Request.QueryString["Status"] == "1")
                {
                    // Status is compared as a string, so only the exact text 1 shows the message.
                    // When Status is absent, the indexer gives null, which does not equal 1, so
                    // nothing is shown.
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RolePermissions", "IDS_Message_SetSuccess"), true);
                }
                // Runs whether or not the name lookup above was done, so the boxes are ticked from
                // the role's stored numbers either way.
                this.LoadData(roleId);
            }
        }
        /// <summary>
        /// Saves the ticked permissions, then redirects instead of rendering. A browser refresh
        /// then repeats the GET, not the save.
        /// </summary>
        private void btnSet_Click(object sender, EventArgs e)
        {
            // The role id is read again from the query string, since only the URL carries it
            // between requests.
            Guid roleId = new Guid(this.Page.Request.QueryString["roleId"].ToString());
            // The save runs before the redirect, so the reloaded page reads the list that was just
            // stored. Response.Redirect with one argument ends the current response. Nothing after
            // it in this handler runs, and the control is not rendered for this postback.
            this.PermissionsSet(roleId);
            // The page reloads through the admin_rolepermission URL with the role id, plus
            // "&Status=1" to trigger the success message.
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_rolepermission", new object[]
            {
                roleId
            }) + "&Status=1");
        }
        /// <summary>
        /// Each checkbox must use the same permission number here as in PermissionsSet. If a number
        /// differs between the two methods, a saved tick will not show as ticked on reload, or a
        /// shown tick will be stored under another permission.
        /// </summary>
        private void LoadData(Guid roleId)
        {
            // A role with no stored numbers leaves every box unchecked. Contains only checks
            // membership, so duplicate numbers in the list change nothing.
            IList<int> privilegesByRoles = Lanvoza.SystemServices.Roles.GetPrivilegeByRoles(roleId);
            // Each statement assigns Checked in both directions, so a box ticked in the template
            // markup is cleared when its number is absent from the list. Statement order has no
            // effect, since each box is set on its own.
            this.cbSummary.Checked = privilegesByRoles.Contains(1000);
            this.cbSiteContent.Checked = privilegesByRoles.Contains(1001);
            this.cbDateTimeSettings.Checked = privilegesByRoles.Contains(1002);
            this.cbOnlineService.Checked = privilegesByRoles.Contains(1003);
            this.cbTQOnlineServerSet.Checked = privilegesByRoles.Contains(1004);
            this.cbVotes.Checked = privilegesByRoles.Contains(1005);
            this.cbAdvPositions.Checked = privilegesByRoles.Contains(1006);
            this.cbFriendlyLinks.Checked = privilegesByRoles.Contains(1007);
            this.cbManageThemes.Checked = privilegesByRoles.Contains(1008);
            this.cbManageHotKeywords.Checked = privilegesByRoles.Contains(1009);
            
            // The product type boxes start the 2000 group at 2001. No statement here reads 2000.
            this.cbProductTypesView.Checked = privilegesByRoles.Contains(2001);
            this.cbProductTypesAdd.Checked = privilegesByRoles.Contains(2002);
            this.cbProductTypesEdit.Checked = privilegesByRoles.Contains(2003);
            this.cbProductTypesDelete.Checked = privilegesByRoles.Contains(2004);
            this.cbManageCategoriesView.Checked = privilegesByRoles.Contains(2005);
            this.cbManageCategoriesAdd.Checked = privilegesByRoles.Contains(2006);
            this.cbManageCategoriesEdit.Checked = privilegesByRoles.Contains(2007);
            this.cbManageCategoriesDelete.Checked = privilegesByRoles.Contains(2008);
            this.cbSetCategoriesThemes.Checked = privilegesByRoles.Contains(2009);
            this.cbPriceChange.Checked = privilegesByRoles.Contains(2010);
            this.cbProductUnclassified.Checked = privilegesByRoles.Contains(2011);
            this.cbManageProductsView.Checked = privilegesByRoles.Contains(2012);
            this.cbManageProductsAdd.Checked = privilegesByRoles.Contains(2013);
            this.cbManageProductsEdit.Checked = privilegesByRoles.Contains(2014);
            this.cbManageProductsDelete.Checked = privilegesByRoles.Contains(2015);
            // Up maps to 2017 and Down to 2016, which is the reverse of the field order.
            // PermissionsSet uses the same pairing, so the two methods agree.
            this.cbManageProductsUp.Checked = privilegesByRoles.Contains(2017);
            this.cbManageProductsDown.Checked = privilegesByRoles.Contains(2016);
            this.cbProductBatchUpload.Checked = privilegesByRoles.Contains(2018);
            this.cbBrandCategories.Checked = privilegesByRoles.Contains(2019);
            this.cbSuppliers.Checked = privilegesByRoles.Contains(2020);
            // Export is 2022 and Import is 2021, the same pairing PermissionsSet uses.
            this.cbProductExport.Checked = privilegesByRoles.Contains(2022);
            this.cbProductImport.Checked = privilegesByRoles.Contains(2021);

            // The agential rank and agent boxes fill 3001 to 3008. No box here reads 3009 to 3011,
            // so the member ranks resume at 3012.
            this.cbAgentialRanksView.Checked = privilegesByRoles.Contains(3001);
            this.cbAgentialRanksAdd.Checked = privilegesByRoles.Contains(3002);
            this.cbAgentialRanksEdit.Checked = privilegesByRoles.Contains(3003);
            this.cbAgentialRanksDelete.Checked = privilegesByRoles.Contains(3004);
            this.cbManageAgentsView.Checked = privilegesByRoles.Contains(3005);
            this.cbManageAgentsAdd.Checked = privilegesByRoles.Contains(3006);
            this.cbManageAgentsEdit.Checked = privilegesByRoles.Contains(3007);
            this.cbManageAgentsDelete.Checked = privilegesByRoles.Contains(3008);

            // Sales settings uses 3050, outside the run of 3001 to 3027 around it.
            this.cbSalesSettings.Checked = privilegesByRoles.Contains(3050);
            
            this.cbMemberRanksView.Checked = privilegesByRoles.Contains(3012);
            this.cbMemberRanksAdd.Checked = privilegesByRoles.Contains(3013);
            this.cbMemberRanksEdit.Checked = privilegesByRoles.Contains(3014);
            this.cbMemberRanksDelete.Checked = privilegesByRoles.Contains(3015);
            this.cbManageMembersView.Checked = privilegesByRoles.Contains(3016);
            this.cbManageMembersAdd.Checked = privilegesByRoles.Contains(3017);
            this.cbManageMembersEdit.Checked = privilegesByRoles.Contains(3018);
            this.cbManageMembersDelete.Checked = privilegesByRoles.Contains(3019);
            this.cbManageMembersUp.Checked = privilegesByRoles.Contains(3020);
            this.cbBalanceDetails.Checked = privilegesByRoles.Contains(3021);
            this.cbBalanceDrawRequest.Checked = privilegesByRoles.Contains(3022);
            this.cbBalanceFreezeDetails.Checked = privilegesByRoles.Contains(3023);
            this.cbAccountSummary.Checked = privilegesByRoles.Contains(3024);
            this.cbReCharge.Checked = privilegesByRoles.Contains(3025);
            this.cbDeductRequestDetails.Checked = privilegesByRoles.Contains(3026);
            this.cbOpenIdServices.Checked = privilegesByRoles.Contains(3027);

            // The 9000 group is read after the 3000s and before the 4000s. Order View is 9001, the
            // lowest number in this group.
            this.cbManageOrderView.Checked = privilegesByRoles.Contains(9001);
            // Delete is 9003 and Edit is 9002, matching PermissionsSet.
            this.cbManageOrderDelete.Checked = privilegesByRoles.Contains(9003);
            this.cbManageOrderEdit.Checked = privilegesByRoles.Contains(9002);
            this.cbManageOrderConfirm.Checked = privilegesByRoles.Contains(9004);
            this.cbManageOrderSendingGoods.Checked = privilegesByRoles.Contains(9005);
            this.cbManageOrderSendedGoods.Checked = privilegesByRoles.Contains(9006);
            this.cbManageOrderFinished.Checked = privilegesByRoles.Contains(9007);
            this.cbManageOrderRefund.Checked = privilegesByRoles.Contains(9008);
            this.cbManageOrderRemark.Checked = privilegesByRoles.Contains(9009);
            this.cbManageOrderWords.Checked = privilegesByRoles.Contains(9010);
            this.cbOrderLookupLists.Checked = privilegesByRoles.Contains(9011);
            // Currencies, at 9012, is read between the lookup lists and the payment pair, the same
            // place its block holds in PermissionsSet.
            this.cbCurrencys.Checked = privilegesByRoles.Contains(9012);
            // In each add/list pair here, the add box takes the higher number. For example, add
            // payment is 9014 and the payment list is 9013. PermissionsSet keeps the same pairs.
            this.cbAddPaymentMode.Checked = privilegesByRoles.Contains(9014);
            this.cbPaymentModes.Checked = privilegesByRoles.Contains(9013);
            this.cbCreateShippingMode.Checked = privilegesByRoles.Contains(9016);
            this.cbShippingModes.Checked = privilegesByRoles.Contains(9015);
            this.cbRegions.Checked = privilegesByRoles.Contains(9017);
            this.cbAreas.Checked = privilegesByRoles.Contains(9018);
            // The promotion and content pairs follow the same rule: the add box is the higher
            // number, as with gift add 4002 against the gift list 4001.
            this.cbAddGift.Checked = privilegesByRoles.Contains(4002);
            this.cbGifts.Checked = privilegesByRoles.Contains(4001);
            this.cbPromoteAdd.Checked = privilegesByRoles.Contains(4004);
            this.cbPromoteSales.Checked = privilegesByRoles.Contains(4003);
            this.cbAddCoupon.Checked = privilegesByRoles.Contains(4006);
            this.cbCoupons.Checked = privilegesByRoles.Contains(4005);
            this.cbAddAffiche.Checked = privilegesByRoles.Contains(5002);
            this.cbAfficheList.Checked = privilegesByRoles.Contains(5001);
            // Help categories (5003) and article categories (5006) have no add box of their own.
            // Each sits alone between the add/list pairs.
            this.cbHelpCategories.Checked = privilegesByRoles.Contains(5003);
            // Add help is 5005 and the help list is 5004, matching PermissionsSet.
            this.cbAddHelp.Checked = privilegesByRoles.Contains(5005);
            this.cbHelpList.Checked = privilegesByRoles.Contains(5004);
            this.cbArticleCategories.Checked = privilegesByRoles.Contains(5006);
            this.cbAddArticle.Checked = privilegesByRoles.Contains(5008);
            this.cbArticleList.Checked = privilegesByRoles.Contains(5007);
            this.cbProductConsultationsManage.Checked = privilegesByRoles.Contains(6001);
            this.cbProductReviewsManage.Checked = privilegesByRoles.Contains(6002);
            this.cbReceivedMessages.Checked = privilegesByRoles.Contains(6003);
            this.cbSendedMessages.Checked = privilegesByRoles.Contains(6004);
            this.cbSendMessage.Checked = privilegesByRoles.Contains(6005);
            this.cbManageLeaveComments.Checked = privilegesByRoles.Contains(6006);

            this.cbEmailSettings.Checked = privilegesByRoles.Contains(7001);
            this.cbEmailTemplets.Checked = privilegesByRoles.Contains(7002);
            this.cbEmailToUser.Checked = privilegesByRoles.Contains(7003);
            this.cbCnzzStatisticsSet.Checked = privilegesByRoles.Contains(7004);
            this.cbCnzzStatistics.Checked = privilegesByRoles.Contains(7005);
            this.cbIntegrationForum.Checked = privilegesByRoles.Contains(7006);

            // The statistics boxes read 8001 to 8010 with no gap.
            this.cbSaleTotalStatistics.Checked = privilegesByRoles.Contains(8001);
            this.cbUserOrderStatistics.Checked = privilegesByRoles.Contains(8002);
            this.cbSaleList.Checked = privilegesByRoles.Contains(8003);
            this.cbSaleTargetAnalyse.Checked = privilegesByRoles.Contains(8004);

            //账变统计
            this.cbBalanceDetailsStatistics.Checked = privilegesByRoles.Contains(8005);
            //提现统计
            this.cbBalanceDrawRequestStatistics.Checked = privilegesByRoles.Contains(8006);

            this.cbMemberRanking.Checked = privilegesByRoles.Contains(8007);

            this.cbUserStatistics.Checked = privilegesByRoles.Contains(8008);
            this.cbProductSaleRanking.Checked = privilegesByRoles.Contains(8009);
            // A box added to the template needs a field, a FindControl line, a statement here and
            // a block in PermissionsSet, all with the same number. Without them its tick is
            // neither shown nor saved.
            this.cbProductSaleStatistics.Checked = privilegesByRoles.Contains(8010);
            
        }
        /// <summary>
        /// The resulting string replaces what AddPrivilegeInRoles stores for the role. Only ticked
        /// boxes are listed, so an unticked box leaves its number out.
        /// </summary>
        private void PermissionsSet(Guid roleId)
        {
            // Each append below is evaluated left to right as string concatenation, so the number
            // becomes text. For example, "" + 1000 + "," gives "1000,", and a further + 2001 + ","
            // gives "1000,2001,". Every number therefore ends with a comma until the trim below.
            string ids = string.Empty;
            
            // For example, with only Summary, Votes and Order View ticked, the blocks build
            // 1000,1005,9001 with a trailing comma. After the trim, the stored value is
            // 1000,1005,9001.
            if (this.cbSummary.Checked)
            {
                ids = ids + 1000 + ",";
            }
            if (this.cbSiteContent.Checked)
            {
                ids = ids + 1001 + ",";
            }
            if (this.cbDateTimeSettings.Checked)
            {
                ids = ids + 1002 + ",";
            }
            if (this.cbOnlineService.Checked)
            {
                ids = ids + 1003 + ",";
            }
            if (this.cbTQOnlineServerSet.Checked)
            {
                ids = ids + 1004 + ",";
            }
            if (this.cbVotes.Checked)
            {
                ids = ids + 1005 + ",";
            }
            if (this.cbAdvPositions.Checked)
            {
                ids = ids + 1006 + ",";
            }
            if (this.cbFriendlyLinks.Checked)
            {
                ids = ids + 1007 + ",";
            }
            if (this.cbManageThemes.Checked)
            {
                ids = ids + 1008 + ",";
            }
            if (this.cbManageHotKeywords.Checked)
            {
                ids = ids + 1009 + ",";
            }
            // The 2000 group starts here. The blocks follow the same box order as LoadData, so the
            // two methods can be compared statement by statement.
            if (this.cbProductTypesView.Checked)
            {
                ids = ids + 2001 + ",";
            }
            if (this.cbProductTypesAdd.Checked)
            {
                ids = ids + 2002 + ",";
            }
            if (this.cbProductTypesEdit.Checked)
            {
                ids = ids + 2003 + ",";
            }
            if (this.cbProductTypesDelete.Checked)
            {
                ids = ids + 2004 + ",";
            }
            if (this.cbManageCategoriesView.Checked)
            {
                ids = ids + 2005 + ",";
            }
            if (this.cbManageCategoriesAdd.Checked)
            {
                ids = ids + 2006 + ",";
            }
            if (this.cbManageCategoriesEdit.Checked)
            {
                ids = ids + 2007 + ",";
            }
            if (this.cbManageCategoriesDelete.Checked)
            {
                ids = ids + 2008 + ",";
            }
            if (this.cbSetCategoriesThemes.Checked)
            {
                ids = ids + 2009 + ",";
            }
            if (this.cbPriceChange.Checked)
            {
                ids = ids + 2010 + ",";
            }
            if (this.cbProductUnclassified.Checked)
            {
                ids = ids + 2011 + ",";
            }
            if (this.cbManageProductsView.Checked)
            {
                ids = ids + 2012 + ",";
            }
            if (this.cbManageProductsAdd.Checked)
            {
                ids = ids + 2013 + ",";
            }
            if (this.cbManageProductsEdit.Checked)
            {
                ids = ids + 2014 + ",";
            }
            if (this.cbManageProductsDelete.Checked)
            {
                ids = ids + 2015 + ",";
            }
            // Up is appended before Down, so with both ticked the string holds 2017,2016 in that
            // order.
            if (this.cbManageProductsUp.Checked)
            {
                ids = ids + 2017 + ",";
            }
            if (this.cbManageProductsDown.Checked)
            {
                ids = ids + 2016 + ",";
            }
            if (this.cbProductBatchUpload.Checked)
            {
                ids = ids + 2018 + ",";
            }
            if (this.cbBrandCategories.Checked)
            {
                ids = ids + 2019 + ",";
            }
            if (this.cbSuppliers.Checked)
            {
                ids = ids + 2020 + ",";
            }
            // Import is appended before Export, giving 2021,2022 when both are ticked. LoadData
            // reads Export first, which makes no difference because each box is read on its own.
            if (this.cbProductImport.Checked)
            {
                ids = ids + 2021 + ",";
            }
            if (this.cbProductExport.Checked)
            {
                ids = ids + 2022 + ",";
            }
            if (this.cbAgentialRanksView.Checked)
            {
                ids = ids + 3001 + ",";
            }
            if (this.cbAgentialRanksAdd.Checked)
            {
                ids = ids + 3002 + ",";
            }
            if (this.cbAgentialRanksEdit.Checked)
            {
                ids = ids + 3003 + ",";
            }
            if (this.cbAgentialRanksDelete.Checked)
            {
                ids = ids + 3004 + ",";
            }
            if (this.cbManageAgentsView.Checked)
            {
                ids = ids + 3005 + ",";
            }
            if (this.cbManageAgentsAdd.Checked)
            {
                ids = ids + 3006 + ",";
            }
            if (this.cbManageAgentsEdit.Checked)
            {
                ids = ids + 3007 + ",";
            }
            if (this.cbManageAgentsDelete.Checked)
            {
                ids = ids + 3008 + ",";
            }
            if (this.cbSalesSettings.Checked)
            {
                ids = ids + 3050 + ",";
            }
            if (this.cbMemberRanksView.Checked)
            {
                ids = ids + 3012 + ",";
            }
            if (this.cbMemberRanksAdd.Checked)
            {
                ids = ids + 3013 + ",";
            }
            if (this.cbMemberRanksEdit.Checked)
            {
                ids = ids + 3014 + ",";
            }
            if (this.cbMemberRanksDelete.Checked)
            {
                ids = ids + 3015 + ",";
            }
            if (this.cbManageMembersView.Checked)
            {
                ids = ids + 3016 + ",";
            }
            if (this.cbManageMembersAdd.Checked)
            {
                ids = ids + 3017 + ",";
            }
            if (this.cbManageMembersEdit.Checked)
            {
                ids = ids + 3018 + ",";
            }
            if (this.cbManageMembersDelete.Checked)
            {
                ids = ids + 3019 + ",";
            }
            if (this.cbManageMembersUp.Checked)
            {
                ids = ids + 3020 + ",";
            }
            if (this.cbBalanceDetails.Checked)
            {
                ids = ids + 3021 + ",";
            }
            if (this.cbBalanceDrawRequest.Checked)
            {
                ids = ids + 3022 + ",";
            }
            if (this.cbBalanceFreezeDetails.Checked)
            {
                ids = ids + 3023 + ",";
            }
            if (this.cbAccountSummary.Checked)
            {
                ids = ids + 3024 + ",";
            }
            if (this.cbReCharge.Checked)
            {
                ids = ids + 3025 + ",";
            }
            if (this.cbDeductRequestDetails.Checked)
            {
                ids = ids + 3026 + ",";
            }
            if (this.cbOpenIdServices.Checked)
            {
                ids = ids + 3027 + ",";
            }
            
            // The order group is appended straight after the 3000s. With Order View and the gift
            // list ticked, 9001 therefore comes before 4001 in the string.
            if (this.cbManageOrderView.Checked)
            {
                ids = ids + 9001 + ",";
            }
            // Delete is appended before Edit, so both ticked give 9003,9002.
            if (this.cbManageOrderDelete.Checked)
            {
                ids = ids + 9003 + ",";
            }
            if (this.cbManageOrderEdit.Checked)
            {
                ids = ids + 9002 + ",";
            }
            if (this.cbManageOrderConfirm.Checked)
            {
                ids = ids + 9004 + ",";
            }
            if (this.cbManageOrderSendingGoods.Checked)
            {
                ids = ids + 9005 + ",";
            }
            if (this.cbManageOrderSendedGoods.Checked)
            {
                ids = ids + 9006 + ",";
            }
            if (this.cbManageOrderFinished.Checked)
            {
                ids = ids + 9007 + ",";
            }
            if (this.cbManageOrderRefund.Checked)
            {
                ids = ids + 9008 + ",";
            }
            if (this.cbManageOrderRemark.Checked)
            {
                ids = ids + 9009 + ",";
            }
            if (this.cbManageOrderWords.Checked)
            {
                ids = ids + 9010 + ",";
            }
            if (this.cbOrderLookupLists.Checked)
            {
                ids = ids + 9011 + ",";
            }
            if (this.cbCurrencys.Checked)
            {
                ids = ids + 9012 + ",";
            }
            // Each add box is appended before its list box, so both payment boxes ticked give
            // 9014,9013, and both shipping boxes give 9016,9015.
            if (this.cbAddPaymentMode.Checked)
            {
                ids = ids + 9014 + ",";
            }
            if (this.cbPaymentModes.Checked)
            {
                ids = ids + 9013 + ",";
            }
            if (this.cbCreateShippingMode.Checked)
            {
                ids = ids + 9016 + ",";
            }
            if (this.cbShippingModes.Checked)
            {
                ids = ids + 9015 + ",";
            }
            if (this.cbRegions.Checked)
            {
                ids = ids + 9017 + ",";
            }
            if (this.cbAreas.Checked)
            {
                ids = ids + 9018 + ",";
            }
            // The promotion pairs keep the add-first order. All six boxes ticked give
            // 4002,4001,4004,4003,4006,4005.
            if (this.cbAddGift.Checked)
            {
                ids = ids + 4002 + ",";
            }
            if (this.cbGifts.Checked)
            {
                ids = ids + 4001 + ",";
            }
            if (this.cbPromoteAdd.Checked)
            {
                ids = ids + 4004 + ",";
            }
            if (this.cbPromoteSales.Checked)
            {
                ids = ids + 4003 + ",";
            }
            if (this.cbAddCoupon.Checked)
            {
                ids = ids + 4006 + ",";
            }
            if (this.cbCoupons.Checked)
            {
                ids = ids + 4005 + ",";
            }
            // The content pairs do the same: both affiche boxes ticked give 5002,5001, and the
            // help pair gives 5005,5004.
            if (this.cbAddAffiche.Checked)
            {
                ids = ids + 5002 + ",";
            }
            if (this.cbAfficheList.Checked)
            {
                ids = ids + 5001 + ",";
            }
            if (this.cbHelpCategories.Checked)
            {
                // Help categories appends 5003 between the affiche pair and the help pair, and
                // article categories later appends 5006 between the help pair and the article
                // pair.
                ids = ids + 5003 + ",";
            }
            if (this.cbAddHelp.Checked)
            {
                ids = ids + 5005 + ",";
            }
            if (this.cbHelpList.Checked)
            {
                ids = ids + 5004 + ",";
            }
            if (this.cbArticleCategories.Checked)
            {
                ids = ids + 5006 + ",";
            }
            if (this.cbAddArticle.Checked)
            {
                ids = ids + 5008 + ",";
            }
            if (this.cbArticleList.Checked)
            {
                ids = ids + 5007 + ",";
            }
            // The customer service blocks append 6001 to 6006 in ascending order.
            if (this.cbProductConsultationsManage.Checked)
            {
                ids = ids + 6001 + ",";
            }
            if (this.cbProductReviewsManage.Checked)
            {
                ids = ids + 6002 + ",";
            }
            if (this.cbReceivedMessages.Checked)
            {
                ids = ids + 6003 + ",";
            }
            if (this.cbSendedMessages.Checked)
            {
                ids = ids + 6004 + ",";
            }
            if (this.cbSendMessage.Checked)
            {
                ids = ids + 6005 + ",";
            }
            if (this.cbManageLeaveComments.Checked)
            {
                ids = ids + 6006 + ",";
            }

            // The settings blocks append 7001 to 7006 in ascending order.
            if (this.cbEmailSettings.Checked)
            {
                ids = ids + 7001 + ",";
            }
            if (this.cbEmailTemplets.Checked)
            {
                ids = ids + 7002 + ",";
            }
            if (this.cbEmailToUser.Checked)
            {
                ids = ids + 7003 + ",";
            }
            if (this.cbCnzzStatisticsSet.Checked)
            {
                ids = ids + 7004 + ",";
            }
            if (this.cbCnzzStatistics.Checked)
            {
                ids = ids + 7005 + ",";
            }
            if (this.cbIntegrationForum.Checked)
            {
                ids = ids + 7006 + ",";
            }

            // The statistics blocks append 8001 to 8010 in ascending order and close the list.
            if (this.cbSaleTotalStatistics.Checked)
            {
                ids = ids + 8001 + ",";
            }
            if (this.cbUserOrderStatistics.Checked)
            {
                ids = ids + 8002 + ",";
            }
            if (this.cbSaleList.Checked)
            {
                ids = ids + 8003 + ",";
            }
            if (this.cbSaleTargetAnalyse.Checked)
            {
                ids = ids + 8004 + ",";
            }
            //账变统计
            if (this.cbBalanceDetailsStatistics.Checked)
            {
                // The two balance statistics blocks append 8005 and 8006 between sale target
                // analysis at 8004 and member ranking at 8007.
                ids = ids + 8005 + ",";
            }
            //提现统计
            if (this.cbBalanceDrawRequestStatistics.Checked)
            {
                ids = ids + 8006 + ",";
            }
            if (this.cbMemberRanking.Checked)
            {
                ids = ids + 8007 + ",";
            }
            if (this.cbUserStatistics.Checked)
            {
                ids = ids + 8008 + ",";
            }
            if (this.cbProductSaleRanking.Checked)
            {
                ids = ids + 8009 + ",";
            }
            if (this.cbProductSaleStatistics.Checked)
            {
                // This is the last append. With every box ticked the string ends in 8010, which
                // stays the final number once the trim removes the comma after it.
                ids = ids + 8010 + ",";
            }
            // The check keeps Substring from being called on an empty string, where LastIndexOf
            // returns -1 and Substring(0, -1) would throw.
            if (!string.IsNullOrEmpty(ids))
            {
                // Cuts the trailing comma left by the last append, for example "1000,2001,"
                // becomes "1000,2001". When nothing is ticked, ids stays empty and is passed on as
                // an empty string, so the role ends up with an empty permission list.
                ids = ids.Substring(0, ids.LastIndexOf(","));
            }
            // The stored list's order follows the order of the if blocks above, not numeric order.
            // For example, 3050 is written before 3012.
            Lanvoza.SystemServices.Roles.AddPrivilegeInRoles(roleId, ids);
        }
    }
}
