/*
 * Exposes static sales-administration operations by forwarding each call to
 * SalesManagementProvider.Instance(). These cover currencies and money formatting, payment modes,
 * delivery regions, shipping modes and areas, sales statistics, express templates, shippers and
 * product rankings. The currency code reads the current request's HiContext: its Currency selects
 * the shopper's currency and SiteSettings.DefaultCurrency the base one. ScaleMoney converts
 * amounts between them and FormatMoney prefixes a currency symbol. Payment-mode secrets are
 * encrypted in place before each create or update and decrypted after each single-mode read.
 * Several writes reject null input, and after a successful write some append an operation log line
 * built from a "Logs" global resource string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;
using Lanvoza.Customers.Components;
using Lanvoza.Messages;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// Holds no instance state; every member is static and obtains the provider through
    /// SalesManagementProvider.Instance() on each call, so callers never create or hold a Sales
    /// object.
    /// </summary>
    public sealed class Sales
    {
        #region Construct
        /// <summary>
        /// Prevents a default instance of the <see cref="Sales"/> class from being created.
        /// </summary>
        private Sales() { }
        #endregion

        #region 货币设置
        /// <summary>
        /// 获取所有货币设置
        /// </summary>
        /// <returns></returns>
        public static IList<CurrencyInfo> GetCurrencies()
        {
            // Returns the provider's currency list as is; GetCurrency calls this on every lookup
            // and scans the result before falling back to a single-code provider query.
            return SalesManagementProvider.Instance().GetCurrencys();
        }

        /// <summary>
        /// 按当前币种换算金额
        /// </summary>
        /// <param name="money">待支付金额</param>
        public static decimal ScaleMoney(decimal money)
        {
            // Uses the currency chosen for the current request in HiContext, so the same amount
            // can scale differently from one request to another.
            return ScaleMoney(money, HiContext.Current.Currency);
        }

        /// <summary>
        /// 货币转换 汇率转换
        /// </summary>
        /// <param name="money"></param>
        /// <param name="currencyCode"></param>
        /// <returns></returns>
        public static decimal ScaleMoney(decimal money, string currencyCode)
        {
            // A zero amount is returned at once, skipping both currency lookups; zero would stay
            // zero under any rate anyway.
            if (money == 0)
            {
                return 0;
            }

            HiContext context = HiContext.Current;
            // Conversion runs only when the requested code differs from the site default; the
            // comparison ignores case, so a code matching the default in any casing returns money
            // untouched.
            if (string.Compare(currencyCode, context.SiteSettings.DefaultCurrency, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                // Both currencies are resolved through GetCurrency, so one conversion calls
                // GetCurrencies twice.
                CurrencyInfo defaultCurrency = GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency);
                CurrencyInfo currency = GetCurrency(currencyCode);

                // An unknown code falls back to the default currency, which makes the rate ratio
                // below equal to one and leaves the amount unchanged.
                if (currency == null)
                {
                    currency = defaultCurrency;
                }

                //需要转换为默认币种
                money = (currency.ExchangeRate / defaultCurrency.ExchangeRate) * money;
            }
            // Holds either the original amount or the converted one; the rate ratio is computed
            // first and then multiplied by the amount, so with currency.ExchangeRate 0.5 and a
            // default ExchangeRate of 1, an amount of 100 becomes 50.
            return money;
        }

        /// <summary>
        /// 根据币种代码获取货币
        /// </summary>
        /// <param name="code">The code.</param>
        /// <returns></returns>
        public static CurrencyInfo GetCurrency(string code)
        {
            // Null or empty codes return null without touching the provider, so callers receive
            // null and must handle it themselves.
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }

            // Loads the whole currency list on each call and matches codes ignoring case; if codes
            // repeat, the first match in list order wins.
            IList<CurrencyInfo> lstCurrencys = GetCurrencies();

            if (lstCurrencys != null)
            {
                foreach (CurrencyInfo item in lstCurrencys)
                {
                    if (string.Compare(item.Code, code, StringComparison.InvariantCultureIgnoreCase) == 0)
                    {
                        return item;
                    }
                }
            }
            // Reached when the list is null or has no match; the provider is then asked for the
            // code directly, and whatever it returns, including null, is passed on.
            return SalesManagementProvider.Instance().GetCurrency(code);
        }

        /// <summary>
        /// 创建货币
        /// </summary>
        /// <param name="currency">The currency.</param>
        /// <returns></returns>
        public static CurrencyActionStatus CreateCurrency(CurrencyInfo currency)
        {
            // A null currency is rejected with UnknowError before the provider is called.
            if (currency == null)
            {
                return CurrencyActionStatus.UnknowError;
            }

            // Create, update and delete share one provider entry point, selected by the
            // DataProviderAction value.
            return SalesManagementProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Create);
        }

        /// <summary>
        /// 更新货币设置
        /// </summary>
        /// <param name="currency">The currency.</param>
        /// <returns></returns>
        public static CurrencyActionStatus UpdateCurrency(CurrencyInfo currency)
        {
            // Same null guard as CreateCurrency, returning UnknowError.
            if (currency == null)
            {
                return CurrencyActionStatus.UnknowError;
            }

            return SalesManagementProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Update);
        }

        /// <summary>
        /// 删除货币
        /// </summary>
        /// <param name="currency">The currency.</param>
        /// <returns></returns>
        public static CurrencyActionStatus DeleteCurrency(CurrencyInfo currency)
        {
            if (currency == null)
            {
                return CurrencyActionStatus.UnknowError;
            }
            //默认货币不能删除
            if (currency.Code == HiContext.Current.SiteSettings.DefaultCurrency)
            {
                // The default currency is refused with the Default status and never reaches the
                // provider; this check uses ==, an exact, case-sensitive string match against
                // SiteSettings.DefaultCurrency.
                return CurrencyActionStatus.Default;
            }
            // Only non-default currencies reach the provider's delete action, whose status is
            // returned unchanged.
            return SalesManagementProvider.Instance().CreateUpdateDeleteCurrency(currency, DataProviderAction.Delete);
        }

        /// <summary>
        /// 批量删除货币
        /// </summary>
        /// <param name="lstCode">The LST code.</param>
        /// <returns></returns>
        public static int DeleteCurrency(IList<string> lstCode)
        {
            // Collects only the codes that may be deleted; lstCode must not be null, since it is
            // enumerated directly.
            IList<string> lstCodetemp = new List<string>();
            CurrencyInfo currency;
            foreach (string code in lstCode)
            {
                // Each code is resolved through GetCurrency, so codes that match no currency are
                // dropped, and the code is added in the caller's spelling rather than the stored
                // Code.
                currency = GetCurrency(code);
                //所有默认货币不能删除
                if (currency != null && currency.Code != HiContext.Current.SiteSettings.DefaultCurrency)
                {
                    lstCodetemp.Add(code);
                }
            }
            // Returns the provider's result for the filtered list; for input [default code, "X"]
            // where "X" exists, only "X" is sent, and an input that is filtered out entirely sends
            // an empty list.
            return SalesManagementProvider.Instance().DeleteCurrency(lstCodetemp);
        }

        /// <summary>
        /// 格式化货币
        /// </summary>
        /// <param name="money">The money.</param>
        /// <returns></returns>
        public static string FormatMoney(decimal money)
        {
            // Picks the symbol of the request's currency and falls back to the site default when
            // that code is unknown. The amount itself is not converted here, so a value meant for
            // the request's currency must already be scaled, for example by ScaleMoney.
            CurrencyInfo currency = GetCurrency(HiContext.Current.Currency);
            if (currency == null)
            {
                currency = GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency);
            }

            // The "F" format under the invariant culture prints two decimals with a dot and no
            // digit grouping, so 1234.5 with symbol "$" becomes "$1234.50".
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", currency.Symbol, money.ToString("F", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Formats the money for admin.
        /// </summary>
        /// <param name="money">The money.</param>
        /// <returns></returns>
        public static string FormatMoneyForAdmin(decimal money)
        {
            // Always uses the site default currency, whatever the request's currency is, and
            // prints with the same two-decimal format as FormatMoney.
            CurrencyInfo currency = GetCurrency(HiContext.Current.SiteSettings.DefaultCurrency);

            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", currency.Symbol, money.ToString("F", CultureInfo.InvariantCulture));
        }

        #endregion

        #region 支付方式
        /// <summary>
        /// 上移支付方式的显示位置
        /// </summary>
        /// <param name="modeId"></param>
        public static void DescPaymentMode(int modeId)
        {
            // Delegates with SortAction.Desc; the provider decides how the stored display order
            // changes.
            SalesManagementProvider.Instance().SortPaymentMode(modeId, SortAction.Desc);
        }

        /// <summary>
        /// 下移支付方式的显示位置
        /// </summary>
        /// <param name="modeId"></param>
        public static void AscPaymentMode(int modeId)
        {
            // Same provider call as DescPaymentMode, but with SortAction.Asc.
            SalesManagementProvider.Instance().SortPaymentMode(modeId, SortAction.Asc);
        }

        /// <summary>
        /// 添加支付方式
        /// </summary>
        /// <param name="paymentMode"></param>
        /// <returns></returns>
        public static PaymentModeActionStatus CreatePaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return PaymentModeActionStatus.UnknowError;
            }

            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
            // EncryptPaymentMode changes the passed object itself, so after this call its
            // SecretKey, SecondKey, Password and Partner hold encrypted text rather than the
            // values the caller set.
            EncryptPaymentMode(paymentMode);
            status = SalesManagementProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Create);
            return status;
        }

        /// <summary>
        /// 修改支付方式
        /// </summary>
        /// <param name="paymentMode"></param>
        /// <returns></returns>
        public static PaymentModeActionStatus UpdatePaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return PaymentModeActionStatus.UnknowError;
            }

            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
            // Encrypts the caller's object in place, as CreatePaymentMode does; the initial
            // UnknowError is always replaced by the provider's status.
            EncryptPaymentMode(paymentMode);
            status = SalesManagementProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Update);
            // Success is the only status that triggers the log entry; the status is returned
            // either way.
            if (status == PaymentModeActionStatus.Success)
            {
                // The log text is the "IDS_Logs_UpdatePaymentMode" resource, with the mode id
                // filling its {0} slot.
                EventLogs.WriteOperationLog(Privilege.PaymentModes, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdatePaymentMode"), paymentMode.ModeId));
            }
            return status;
        }

        /// <summary>
        /// 删除支付方式
        /// </summary>
        /// <param name="modeId"></param>
        /// <returns></returns>
        public static bool DeletePaymentMode(int modeId)
        {
            PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
            // Deletion needs only the id, so a fresh PaymentModeInfo carrying just ModeId is sent;
            // no encryption step is involved because no key fields are set.
            PaymentModeInfo paymentMode = new PaymentModeInfo();
            paymentMode.ModeId = modeId;
            status = SalesManagementProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Delete);
            if (status == PaymentModeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(Privilege.PaymentModes, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeletePaymentMode"), paymentMode.ModeId));
            }

            // Collapses the provider status to a bool; any status other than Success, including
            // UnknowError, yields false.
            return status == PaymentModeActionStatus.Success;
        }

        /// <summary>
        /// 获取支付方式列表
        /// </summary>
        /// <param name="shippingModeId"></param>
        /// <returns></returns>
        public static IList<PaymentModeInfo> GetPaymentModes(int? shippingModeId)
        {

            // Returns the list as the provider gives it, and this method does not run
            // DecryptPaymentMode on its entries; a null shippingModeId is forwarded as is.
            return SalesManagementProvider.Instance().GetPaymentModes(shippingModeId);
        }

        /// <summary>
        /// 返回支付方式
        /// </summary>
        /// <param name="modeId"></param>
        /// <returns></returns>
        public static PaymentModeInfo GetPaymentMode(int modeId)
        {
            PaymentModeInfo paymentMode = SalesManagementProvider.Instance().GetPaymentMode(modeId);
            // Decrypts the four key fields in place before returning; a null result from the
            // provider comes back as null because DecryptPaymentMode ignores null.
            DecryptPaymentMode(paymentMode);
            return paymentMode;
        }

        /// <summary>
        /// 返回支付方式
        /// </summary>
        /// <param name="gateway"></param>
        /// <returns></returns>
        public static PaymentModeInfo GetPaymentMode(string gateway)
        {
            // Same decrypt-after-read step as the id overload, but the mode is looked up by
            // gateway.
            PaymentModeInfo paymentMode = SalesManagementProvider.Instance().GetPaymentMode(gateway);
            DecryptPaymentMode(paymentMode);
            return paymentMode;
        }

        /// <summary>
        /// 加密帐号
        /// </summary>
        /// <param name="paymentMode"></param>
        internal static void EncryptPaymentMode(PaymentModeInfo paymentMode)
        {
            // A null mode is ignored, which lets callers pass provider results in without their
            // own check.
            if (paymentMode == null)
            {
                return;
            }
            // One HiCryptographer instance handles all four fields and is disposed by the using
            // block; its constructor flags are the reverse of those used in DecryptPaymentMode.
            using (HiCryptographer hiCrypto = new HiCryptographer(false, true))
            {
                // Null or empty fields are left as they are, so an unset key stays empty rather
                // than becoming ciphertext. Running this twice on one object encrypts
                // already-encrypted values again, so each object should pass through once before a
                // write.
                if (!string.IsNullOrEmpty(paymentMode.SecretKey))
                {
                    paymentMode.SecretKey = hiCrypto.Encrypt(paymentMode.SecretKey);
                }

                if (!string.IsNullOrEmpty(paymentMode.SecondKey))
                {
                    paymentMode.SecondKey = hiCrypto.Encrypt(paymentMode.SecondKey);
                }

                if (!string.IsNullOrEmpty(paymentMode.Password))
                {
                    paymentMode.Password = hiCrypto.Encrypt(paymentMode.Password);
                }

                if (!string.IsNullOrEmpty(paymentMode.Partner))
                {
                    paymentMode.Partner = hiCrypto.Encrypt(paymentMode.Partner);
                }
            }
        }

        /// <summary>
        /// 解密帐号
        /// </summary>
        /// <param name="paymentMode"></param>
        internal static void DecryptPaymentMode(PaymentModeInfo paymentMode)
        {
            if (paymentMode == null)
            {
                return;
            }
            // Reverses EncryptPaymentMode field by field for SecretKey, SecondKey, Password and
            // Partner, using the opposite constructor flags and the Decrypt call.
            using (HiCryptographer hiCrypto = new HiCryptographer(true, false))
            {
                // Empty or null fields are skipped, as on the encrypt side, so empty values come
                // back unchanged.
                if (!string.IsNullOrEmpty(paymentMode.SecretKey))
                {
                    paymentMode.SecretKey = hiCrypto.Decrypt(paymentMode.SecretKey);
                }

                if (!string.IsNullOrEmpty(paymentMode.SecondKey))
                {
                    paymentMode.SecondKey = hiCrypto.Decrypt(paymentMode.SecondKey);
                }

                if (!string.IsNullOrEmpty(paymentMode.Password))
                {
                    paymentMode.Password = hiCrypto.Decrypt(paymentMode.Password);
                }

                if (!string.IsNullOrEmpty(paymentMode.Partner))
                {
                    paymentMode.Partner = hiCrypto.Decrypt(paymentMode.Partner);
                }
            }
        }
        #endregion

        #region 地区设置管理

        /// <summary>
        /// 获取地区Id
        /// </summary>
        /// <param name="area"></param>
        /// <param name="city"></param>
        /// <param name="prov"></param>
        /// <returns>RegionId ，0表示无匹配的地区</returns>
        public static int GetRegionId(string area, string city, string prov)
        {
            // Passes the area, city and province names through in that order; all matching is done
            // by the provider.
            return SalesManagementProvider.Instance().GetRegionId(area, city, prov);
        }

        /// <summary>
        /// 根据RegionId查询配送区域信息
        /// </summary>
        /// <param name="regionId"></param>
        /// <returns></returns>
        public static RegionInfo GetRegion(int regionId)
        {
            return SalesManagementProvider.Instance().GetRegion(regionId);
        }

        /// <summary>
        /// 获得配送区域下级区域数据列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="pagin"></param>
        /// <returns></returns>
        public static DbQueryResult GetSubRegions(int parentId, Pagination pagin)
        {
            // Paging is applied by the provider through the Pagination argument; this method adds
            // no filtering.
            return SalesManagementProvider.Instance().GetSubRegions(parentId, pagin);
        }

        /// <summary>
        /// 判断用户的默认收货地址是否存在
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="regionId"></param>
        /// <returns></returns>
        public static bool ShippingAddressRegionExitis(int userId, int regionId)
        {
            return SalesManagementProvider.Instance().ShippingAddressRegionExitis(userId, regionId);
        }

        /// <summary>
        /// 创建配送区域信息
        /// </summary>
        /// <param name="regions"></param>
        /// <returns></returns>
        public static bool CreateRegion(RegionInfo regions)
        {
            // Null input returns false without calling the provider.
            if (regions == null)
            {
                return false;
            }

            // The provider's bool decides both the return value and whether a log line is written.
            bool isSuccess = SalesManagementProvider.Instance().CreateUpdateDeleteRegion(regions, DataProviderAction.Create);
            if (isSuccess)
            {
                // A successful create is logged, with the region name filling the {0} slot of the
                // "IDS_Logs_CreateRegions" resource.
                EventLogs.WriteOperationLog(Privilege.Regions, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateRegions"), regions.RegionName));
            }
            return isSuccess;
        }

        /// <summary>
        /// 更新配送区域信息
        /// </summary>
        /// <param name="regions"></param>
        /// <returns></returns>
        public static bool UpdateRegion(RegionInfo regions)
        {
            if (regions == null)
            {
                return false;
            }

            bool isSuccess = SalesManagementProvider.Instance().CreateUpdateDeleteRegion(regions, DataProviderAction.Update);
            if (isSuccess)
            {
                // Logged only on success, with the region name filled into the
                // "IDS_Logs_UpdateRegions" text.
                EventLogs.WriteOperationLog(Privilege.Regions, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateRegions"), regions.RegionName));
            }
            return isSuccess;
        }

        /// <summary>
        /// 获得配送区域主地区数据列表
        /// </summary>
        /// <param name="pagin"></param>
        public static DbQueryResult GetMainRegions(Pagination pagin)
        {
            return SalesManagementProvider.Instance().GetMainRegions(pagin);
        }

        /// <summary>
        /// 升序配送区域的显示次序
        /// </summary>
        /// <param name="regionId"></param>
        public static void ASCRegionsDisplaySequence(int regionId)
        {
            // Delegates with SortAction.Asc; DESCRegionDisplaySequence sends SortAction.Desc to
            // the same provider call.
            SalesManagementProvider.Instance().UpdateRegionsDisplaySequence(regionId, SortAction.Asc);
        }

        /// <summary>
        /// 降序配送区域的显示次序
        /// </summary>
        /// <param name="regionId"></param>
        public static void DESCRegionDisplaySequence(int regionId)
        {
            SalesManagementProvider.Instance().UpdateRegionsDisplaySequence(regionId, SortAction.Desc);
        }

        /// <summary>
        /// 批量删除配送区域
        /// </summary>
        /// <param name="lstRegionsId"></param>
        /// <returns></returns>
        public static int DeleteRegions(IList<int> lstRegionsId)
        {
            // Ids of regions that have sub-regions are skipped, so only leaf regions reach the
            // provider, and skipped ids are not reported back to the caller.
            IList<int> lstRegionsIdtemp = new List<int>();
            // Builds the id text for the log message; each id is appended with a leading comma.
            StringBuilder regioReSb = new StringBuilder();
            foreach (int item in lstRegionsId)
            {
                // Looks up each region's direct children with one provider call per id; a region
                // with even one child is kept.
                IList<RegionInfo> childRegions = GetRegions(item);
                if (childRegions.Count <= 0)
                {
                    lstRegionsIdtemp.Add(item);
                    // For ids [3, 7] where 3 has children and 7 has none, the delete list becomes
                    // [7] and this text becomes ",7".
                    regioReSb.Append("," + item.ToString());
                }
            }
            // The return value is the provider's count, and the log entry is written only when
            // that count is above zero.
            int deleteResult = SalesManagementProvider.Instance().DeleteRegions(lstRegionsIdtemp);
            if (deleteResult > 0)
            {
                EventLogs.WriteOperationLog(Privilege.Regions, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteRegions"), regioReSb.ToString()));
            }
            return deleteResult;
        }

        /// <summary>
        /// 得到地区列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public static IList<RegionInfo> GetRegions(int? parentId)
        {
            // A null parentId is passed through to the provider, which defines what a null parent
            // selects.
            return SalesManagementProvider.Instance().GetRegions(parentId);
        }

        /// <summary>
        /// 得到地址最大级数
        /// </summary>
        /// <returns></returns>
        public static int GetMaxRegionLevel()
        {
            return SalesManagementProvider.Instance().GetMaxRegionLevel();
        }

        /// <summary>
        /// 得到完整的地区组名称
        /// </summary>
        /// <param name="regionId"></param>
        /// <returns></returns>
        public static string GetRegionAllName(int regionId)
        {
            // Starts empty, so an unknown regionId yields an empty string.
            string strName = string.Empty;
            RegionInfo region = GetRegion(regionId);
            if (region != null)
            {
                strName = region.RegionName;
                // Climbs at most two parent levels, so the name covers the region, its parent and
                // its grandparent; higher ancestors are not included.
                if (region.ParentId.HasValue)
                {
                    region = GetRegion(region.ParentId.Value);
                    if (region != null)
                    {
                        // Each ancestor is prepended with a full-width comma, so a district under
                        // a city under a province reads "Province，City，District".
                        strName = region.RegionName + "，" + strName;
                        if (region.ParentId.HasValue)
                        {
                            region = GetRegion(region.ParentId.Value);
                            // A missing ancestor stops the climb but keeps the names gathered so
                            // far.
                            if (region != null)
                            {
                                strName = region.RegionName + "，" + strName;
                            }
                        }
                    }
                }
            }
            return strName;
        }
        #endregion

        #region 配送方式相关
        /// <summary>
        /// 获取配送方式列表
        /// </summary>
        public static IList<ShippingModeInfo> GetShippingModes()
        {
            // Sends string.Empty as the gateway filter; the overload below sends a specific
            // gateway instead.
            return SalesManagementProvider.Instance().GetShippingModes(string.Empty);
        }

        /// <summary>
        /// 获取配送方式列表
        /// </summary>
        /// <param name="paymentGateway">支付Gateway</param>
        public static IList<ShippingModeInfo> GetShippingModes(string paymentGateway)
        {
            return SalesManagementProvider.Instance().GetShippingModes(paymentGateway);
        }

        /// <summary>
        /// 获取配送区域列表
        /// </summary>
        /// <returns></returns>
        public static IList<ShippingAreaInfo> GetShippingAreas()
        {
            return SalesManagementProvider.Instance().GetShippingAreas();
        }

        /// <summary>
        /// 根据配送区域编号获取配送区域对象
        /// </summary>
        /// <param name="areaId"></param>
        /// <returns></returns>
        public static ShippingAreaInfo GetShippingArea(int areaId)
        {
            return SalesManagementProvider.Instance().GetShippingArea(areaId);
        }

        /// <summary>
        /// 配送方式地区下拉列表
        /// </summary>
        /// <returns>DataSet</returns>
        public static DataSet GetAreaRegion()
        {
            return SalesManagementProvider.Instance().GetAreaRegion();
        }

        /// <summary>
        /// 上移配送方式的显示次序
        /// </summary>
        /// <param name="modeId"> </param>
        public static void DescShippingModeSequence(int modeId)
        {
            // Delegates with SortAction.Desc; AscShippingModeSequence uses SortAction.Asc on the
            // same provider call.
            SalesManagementProvider.Instance().UpdateShippingModeSequence(modeId, SortAction.Desc);
        }

        /// <summary>
        /// 下移配送方式的显示次序
        /// </summary>
        /// <param name="modeId"> </param>
        public static void AscShippingModeSequence(int modeId)
        {
            SalesManagementProvider.Instance().UpdateShippingModeSequence(modeId, SortAction.Asc);
        }

        /// <summary>
        /// 添加配送区域
        /// </summary>
        /// <param name="name">配送区域名称</param>
        /// <returns></returns>
        public static bool AddArea(string name)
        {
            // The name is passed without checks, and the provider's bool is returned.
            return SalesManagementProvider.Instance().AddArea(name);
        }

        /// <summary>
        /// 删除配送区域
        /// </summary>
        /// <param name="areaId">配送区域编号</param>
        /// <returns></returns>
        public static bool DeleteShippingArea(int areaId)
        {
            return SalesManagementProvider.Instance().DeleteShippingAreas(areaId);
        }

        /// <summary>
        /// 修改配送区域
        /// </summary>
        /// <param name="area"></param>
        /// <returns></returns>
        public static bool UpdateShippingArea(ShippingAreaInfo area)
        {
            return SalesManagementProvider.Instance().UpdateShippingArea(area);
        }

        /// <summary>
        /// 获取某种配送方式及其配送区域的详细信息
        /// </summary>
        /// <param name="modeId"></param>
        /// <param name="includeDetail"></param>
        /// <returns></returns>
        public static ShippingModeInfo GetShippingMode(int modeId, bool includeDetail)
        {
            return SalesManagementProvider.Instance().GetShippingMode(modeId, includeDetail);
        }

        /// <summary>
        /// 创建配送方式
        /// </summary>
        /// <param name="shippingMode"></param>
        /// <returns></returns>
        public static bool CreateShippingMode(ShippingModeInfo shippingMode)
        {
            // Null input returns false before the provider is called.
            if (shippingMode == null)
            {
                return false;
            }

            bool result = SalesManagementProvider.Instance().CreateShippingMode(shippingMode);
            if (result)
            {
                // Creation is logged under the CreateShippingMode privilege, while the delete and
                // update logs use ShippingModes.
                EventLogs.WriteOperationLog(Privilege.CreateShippingMode, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_CreateShippingModes"), shippingMode.Name));
            }
            return result;
        }

        /// <summary>
        /// 删除配送方式
        /// </summary>
        /// <param name="modeId"></param>
        /// <returns></returns>
        public static bool DeleteShippingMode(int modeId)
        {
            bool result = SalesManagementProvider.Instance().DeleteShippingMode(modeId);
            if (result)
            {
                // Only the numeric modeId is available here, so it fills the {0} slot of the
                // delete log message.
                EventLogs.WriteOperationLog(Privilege.ShippingModes, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_DeleteShippingModes"), modeId));
            }
            return result;
        }

        /// <summary>
        /// 修改配送方式
        /// </summary>
        /// <param name="shippingMode"></param>
        /// <returns></returns>
        public static bool UpdateShippMode(ShippingModeInfo shippingMode)
        {
            // Null input returns false, and nothing is logged.
            if (shippingMode == null)
            {
                return false;
            }

            bool result = SalesManagementProvider.Instance().UpdateShippingMode(shippingMode);
            if (result)
            {
                // Logged only when the provider reports success, using the mode's name.
                EventLogs.WriteOperationLog(Privilege.ShippingModes, string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Logs_UpdateShippingModes"), shippingMode.Name));
            }

            return result;
        }
        #endregion

        #region 统计报表
        /// <summary>
        /// 商品销售量排行榜 -使用分页
        /// </summary>
        /// <param name="productSale">查询实体</param>
        /// <param name="totalProductSales">返回的总排行数</param>
        /// <returns>返回商品销售统计 List</returns>
        public static DataTable GetProductSales(SaleStatisticsQuery productSale, out int totalProductSales)
        {
            // A null query returns null with totalProductSales set to 0; the out parameter has to
            // be assigned on this early path as well.
            if (productSale == null)
            {
                totalProductSales = 0;
                return null;
            }

            return SalesManagementProvider.Instance().GetProductSales(productSale, out totalProductSales);
        }

        /// <summary>
        /// 商品销售量排行榜-不使用分页
        /// </summary>
        /// <param name="productSale">查询实体</param>
        /// <param name="totalProductSales">返回的总排行数</param>
        /// <returns>返回商品销售统计 List</returns>
        public static DataTable GetProductSalesNoPage(SaleStatisticsQuery productSale, out int totalProductSales)
        {
            // Same null guard as GetProductSales, applied to the unpaged variant.
            if (productSale == null)
            {
                totalProductSales = 0;
                return null;
            }

            return SalesManagementProvider.Instance().GetProductSalesNoPage(productSale, out totalProductSales);
        }
        /// <summary>
        /// 获取会员统计表-
        /// </summary>
        /// <param name="page">Pagination 实体</param>
        /// <param name="totalProductSaleVisits">out 参数，返回总会员数量</param>
        /// <returns>返回会员排行统计 List</returns>
        public static IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalProductSaleVisits)
        {
            // A null page returns null and a count of 0 instead of calling the provider.
            if (page == null)
            {
                totalProductSaleVisits = 0;
                return null;
            }
            return SalesManagementProvider.Instance().GetUserStatistics(page, out totalProductSaleVisits);
        }
        /// <summary>
        /// 获取会员订单统计表-使用分页
        /// </summary>
        /// <param name="userOrder">查询</param>
        /// <returns>返回订单统计列表</returns>
        public static OrderStatisticsInfo GetUserOrders(UserOrderQuery userOrder)
        {
            // No null check here; the query goes to the provider as given.
            return SalesManagementProvider.Instance().GetUserOrders(userOrder);
        }

        /// <summary>
        /// 获取会员订单统计表-不使用分页
        /// </summary>
        /// <param name="userOrder">查询</param>
        /// <returns>返回订单统计列表</returns>
        public static OrderStatisticsInfo GetUserOrdersNoPage(UserOrderQuery userOrder)
        {
            return SalesManagementProvider.Instance().GetUserOrdersNoPage(userOrder);
        }

        /// <summary>
        /// 统计-当前【会员总数、已发货的订单总数、等待处理的订单总数、商品总数、库存警告数量、允许购买的商品数量、下架的商品数量、推荐的商品数量、新添加的商品数量】
        /// </summary>
        /// <returns></returns>
        public static StatisticsInfo GetStatistics()
        {
            return SalesManagementProvider.Instance().GetStatistics();
        }

        /// <summary>
        /// 获取最近若干天的成交量信息
        /// </summary>
        /// <returns></returns>
        public static IList<OrderPriceStatisticsForChartInfo> GetOrderPriceStatisticsOfSevenDays(int days)
        {
            // Despite the method name, the span of days is the caller's days argument, passed
            // unchanged.
            return SalesManagementProvider.Instance().GetOrderPriceStatisticsOfSevenDays(days);
        }

        /// <summary>
        /// 获取会员销售统计
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalProductSales"></param>
        /// <returns></returns>
        public static DataTable GetMemberStatistics(SaleStatisticsQuery query, out int totalProductSales)
        {
            // No null guard here; the query and the out count go straight to the provider.
            return SalesManagementProvider.Instance().GetMemberStatistics(query, out totalProductSales);
        }

        /// <summary>
        /// 获取会员销售统计-不使用分页
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalProductSales"></param>
        /// <returns></returns>
        public static DataTable GetMemberStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales)
        {
            return SalesManagementProvider.Instance().GetMemberStatisticsNoPage(query, out totalProductSales);
        }

        /// <summary>
        /// 获取商品访问购买统统计
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalProductSales"></param>
        /// <returns></returns>
        public static DataTable GetProductVisitAndBuyStatistics(SaleStatisticsQuery query, out int totalProductSales)
        {
            return SalesManagementProvider.Instance().GetProductVisitAndBuyStatistics(query, out totalProductSales);
        }

        /// <summary>
        /// 获取商品访问购买统统计-不使用分页
        /// </summary>
        /// <param name="query"></param>
        /// <param name="totalProductSales"></param>
        /// <returns></returns>
        public static DataTable GetProductVisitAndBuyStatisticsNoPage(SaleStatisticsQuery query, out int totalProductSales)
        {
            return SalesManagementProvider.Instance().GetProductVisitAndBuyStatisticsNoPage(query, out totalProductSales);
        }

        /// <summary>
        /// 获取订单销售统计
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DbQueryResult GetSaleOrderLineItemsStatistics(SaleStatisticsQuery query)
        {
            return SalesManagementProvider.Instance().GetSaleOrderLineItemsStatistics(query);
        }

        /// <summary>
        /// 获取订单销售统计-不使用分页
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public static DbQueryResult GetSaleOrderLineItemsStatisticsNoPage(SaleStatisticsQuery query)
        {
            return SalesManagementProvider.Instance().GetSaleOrderLineItemsStatisticsNoPage(query);
        }

        /// <summary>
        /// 销售目标统计
        /// </summary>
        /// <returns></returns>
        public static DbQueryResult SaleTargetAnalyseStatistics()
        {
            return SalesManagementProvider.Instance().SaleTargetAnalyseStatistics();
        }

        /// <summary>
        /// 统计七天
        /// </summary>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType)
        {
            return SalesManagementProvider.Instance().GetWeekSaleTota(saleStatisticsType);
        }

        /// <summary>
        /// 获取某月的销售数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // Returns a table for the given month, while the overload that also takes a day
            // returns a single decimal.
            return SalesManagementProvider.Instance().GetDaySaleTotal(year, month, saleStatisticsType);
        }

        /// <summary>
        /// 获取某年某月某天的销售数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType)
        {
            return SalesManagementProvider.Instance().GetDaySaleTotal(year, month, day, saleStatisticsType);
        }

        /// <summary>
        /// 获取某年某月的销售数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType)
        {
            // Two overloads share this name: with a month it returns one decimal, and with only a
            // year it returns a table of monthly values.
            return SalesManagementProvider.Instance().GetMonthSaleTotal(year, month, saleStatisticsType);
        }

        /// <summary>
        /// 查询某年内的每个月的销售数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            return SalesManagementProvider.Instance().GetMonthSaleTotal(year, saleStatisticsType);
        }

        /// <summary>
        /// 获取某年的总销售数据
        /// </summary>
        /// <param name="year"></param>
        /// <param name="saleStatisticsType">统计的类型:成交额和访问数</param>
        /// <returns></returns>
        public static decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType)
        {
            return SalesManagementProvider.Instance().GetYearSaleTotal(year, saleStatisticsType);
        }

        /// <summary>
        /// 获取用户增长数据统计
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="days">最近的天数</param>
        /// <returns></returns>
        public static IList<UserStatisticsForDate> GetUserAdd(int? year, int? month, int? days)
        {
            // Each of year, month and days may be null and is forwarded as is; how they combine is
            // left to the provider.
            return SalesManagementProvider.Instance().GetUserAdd(year, month, days);
        }

        #endregion

        #region 物流跟踪相关
        /// <summary>
        /// 保存自定义快递单模板
        /// </summary>
        /// <param name="expressName">快递公司名称</param>
        /// <param name="xmlFile">模板名称</param>
        /// <returns></returns>
        public static bool AddExpressTemplate(string expressName, string xmlFile)
        {
            return SalesManagementProvider.Instance().AddExpressTemplate(expressName,xmlFile);
        }

        /// <summary>
        /// 修改自定义快递单模板表的快递公司名称
        /// </summary>
        /// <param name="expressId"></param>
        /// <param name="expressName"></param>
        /// <returns></returns>
        public static bool UpdateExpressTemplate(int expressId, string expressName)
        {
            return SalesManagementProvider.Instance().UpdateExpressTemplate(expressId, expressName);
        }

        /// <summary>
        /// 修改单个模板启用状态并将其他模板更改为未启用
        /// </summary>
        /// <param name="expressId"></param>
        /// <returns></returns>
        public static bool SetExpressIsUse(int expressId)
        {
            return SalesManagementProvider.Instance().SetExpressIsUse(expressId);
        }

        /// <summary>
        /// 根据快递公司编号删除所有记录
        /// </summary>
        /// <param name="expressId"></param>
        /// <returns></returns>
        public static bool DeleteExpressTemplate(int expressId)
        {
            return SalesManagementProvider.Instance().DeleteExpressTemplate(expressId);
        }

        /// <summary>
        /// 获取自定义快递单模板列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetExpressTemplates()
        {
            return SalesManagementProvider.Instance().GetExpressTemplates();
        }

        /// <summary>
        /// 从自定义快递单模板中获取已启用的模板列表
        /// </summary>
        /// <returns></returns>
        public static DataTable GetIsUserExpressTemplates()
        {
            return SalesManagementProvider.Instance().GetIsUserExpressTemplates();
        }

        /// <summary>
        /// 添加发货人信息
        /// </summary>
        /// <param name="shipper">发货人信息</param>
        /// <returns>true/flase</returns>
        public static bool AddShipper(ShippersInfo shipper)
        {
            // The shipper methods forward directly to the provider, with no null checks or
            // logging.
            return SalesManagementProvider.Instance().AddShipper(shipper);
        }

        /// <summary>
        /// 更新发货人信息
        /// </summary>
        /// <param name="shipper">发货人信息</param>
        /// <returns>true/flase</returns>
        public static bool UpdateShipper(ShippersInfo shipper)
        {
            return SalesManagementProvider.Instance().UpdateShipper(shipper);
        }

        /// <summary>
        /// 删除发货人信息
        /// </summary>
        /// <param name="shipperId">发货人信息编号</param>
        /// <returns>true/flase</returns>
        public static bool DeleteShipper(int shipperId)
        {
            return SalesManagementProvider.Instance().DeleteShipper(shipperId);
        }

        /// <summary>
        /// 获取发货人信息
        /// </summary>
        /// <param name="shipperId">发货人Id</param>
        /// <returns>发货人实体类</returns>
        public static ShippersInfo GetShipper(int shipperId)
        {
            return SalesManagementProvider.Instance().GetShipper(shipperId);
        }

        /// <summary>
        /// 获取发货人列表
        /// </summary>
        /// <returns>发货人列表</returns>
        public static IList<ShippersInfo> GetShippers()
        {
            return SalesManagementProvider.Instance().GetShippers();
        }

        /// <summary>
        /// 设置默认发货人
        /// </summary>
        /// <param name="shipperId">发货人编号</param>
        public static void SetDefalutShipper(int shipperId)
        {
            // Returns nothing, so callers cannot tell from this call whether the change took
            // effect.
            SalesManagementProvider.Instance().SetDefalutShipper(shipperId);
        }

        #endregion

        #region Find通用化

        /// <summary>
        /// 商品排行分类统计，最热，最畅销，最受关注
        /// </summary>
        /// <param name="state"></param>
        /// <param name="maxNum"></param>
        /// <returns></returns>
        public static DataTable GetSaleTopProductList(RankingsState state, int maxNum)
        {

            // Clicked rankings go to a visit-based provider query that takes only maxNum; every
            // other state goes to the sales ranking with the state passed along.
            if (state == RankingsState.Clicked)
            {
                return SalesManagementProvider.Instance().GetVisitTopProductList(maxNum);
            }
            else
            {
                return SalesManagementProvider.Instance().GetSaleTopProductList(state, maxNum);
            }
        }

        /// <summary>
        /// 获得商品的排行
        /// </summary>
        /// <param name="state"></param>
        /// <param name="maxNum"></param>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public static DataTable GetSaleTopMoreProductList(RankingsState state, int maxNum, int? categoryId)
        {
            // Every state, including Clicked, goes to this one provider call, with an optional
            // categoryId forwarded as is.
            return SalesManagementProvider.Instance().GetSaleTopMoreProductList(state, maxNum, categoryId);
        }

        #endregion
    }
}
