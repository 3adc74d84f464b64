/*
 * Forwards back-office catalog work to the object returned by
 * ProductManagerDataProvider.Instance(), and wraps that call in privilege checks, operation
 * logging, cache invalidation or card encryption. Write methods usually pair a PrivilegeCheck
 * attribute, naming a resource and operation, with a call to Roles.CheckPrivilege(). They then
 * make one provider call and, on a Success status or a positive row count, write an EventLogs
 * entry from a format string taken from the "Logs" global resource. Successful category and brand
 * writes remove fixed HiCache keys, though nothing here reads those keys. Gift cards and digital
 * inventory items are encrypted in place before they go to the provider and decrypted after they
 * come back, so callers always work with plaintext. Most read methods pass straight through, with
 * no privilege check and no log.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Ent = Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using System.Data;

#endregion

namespace Lanvoza.Backstage
{
    /// <summary>
    /// Sealed, with a private constructor and only const fields and static methods, so it is never
    /// instantiated and keeps no state of its own. All data lives behind the provider, and the only
    /// shared state this class touches is the HiCache entries named by the two keys below.
    /// </summary>
    public sealed class ProductCatalogManager
    {
        #region Fields

        /// <summary>
        /// Cache key for category data. This class only removes it, after a successful category
        /// add, update or delete and after every sequence swap, so the next reader elsewhere has to
        /// rebuild the entry from the database.
        /// </summary>
        private const String CATEGORY_CACHEKEY = "Lanvoza-Categories";
        /// <summary>
        /// Cache key for brand data. It is removed only after a successful brand add, update or
        /// delete; the brand methods never touch the category key, and the category methods never
        /// touch this one.
        /// </summary>
        private const String BRANDCATEGORY_CACHEKEY = "Lanvoza-BrandCategories";

        #endregion

        #region Constructor

        /// <summary>
        /// Private and empty, so no instance can be created; callers use the static members
        /// directly.
        /// </summary>
        private ProductCatalogManager()
        {
        }

        #endregion

        #region CustomerLookupList Methods

        /// <summary>
        /// 添加自定义列表
        /// </summary>
        /// <param name="customerLookupList"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Add)]
        public static CustomerLookupListActionStatus AddCustomerLookupList(CustomerLookupListInfo customerLookupList)
        {
            // A null list returns UnknowError at once, before the privilege check and without any
            // provider call or log entry.
            if (customerLookupList == null)
            {
                return CustomerLookupListActionStatus.UnknowError;
            }

            // Runs alongside the PrivilegeCheck attribute above, which names the ProductType
            // resource and the Add operation. The same pairing appears on every guarded method in
            // this class.
            Roles.CheckPrivilege();
            CustomerLookupListActionStatus status = CustomerLookupListActionStatus.UnknowError;
            // One provider method handles create, update and delete, and the DataProviderAction
            // argument chooses which. Its status comes back unchanged, so callers see the
            // provider's own failure codes, not just UnknowError.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupList(customerLookupList, DataProviderAction.Create);

            if (status == CustomerLookupListActionStatus.Success)
            {
                // The log entry is written only on Success. The resource string is filled with the
                // category id and the list name using invariant culture, so the numbers do not
                // follow the request's culture.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCustomerLookupList"), customerLookupList.CategoryId, customerLookupList.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新自定义列表
        /// </summary>
        /// <param name="customerLookupList"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Edit)]
        public static CustomerLookupListActionStatus UpdateCustomerLookupList(CustomerLookupListInfo customerLookupList)
        {
            if (customerLookupList == null)
            {
                return CustomerLookupListActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            CustomerLookupListActionStatus status = CustomerLookupListActionStatus.UnknowError;
            // Same provider call as the add, with DataProviderAction.Update. The log line
            // identifies the list by its CLListId rather than its name.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupList(customerLookupList, DataProviderAction.Update);

            if (status == CustomerLookupListActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateCustomerLookupList"), customerLookupList.CategoryId, customerLookupList.CLListId));
            }
            return status;
        }

        /// <summary>
        /// 删除自定义列表
        /// </summary>
        /// <param name="cLListId"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static CustomerLookupListActionStatus DeleteCustomerLookupList(Int32 categoryId, Int32 cLListId)
        {
            Roles.CheckPrivilege();

            CustomerLookupListActionStatus status = CustomerLookupListActionStatus.UnknowError;

            // The full list record is loaded before the delete so that its Name is still readable
            // for the log line once the row is gone. The provider receives this loaded object, not
            // just the id.
            CustomerLookupListInfo customerLookupList = GetCustomerLookupList(cLListId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupList(customerLookupList, DataProviderAction.Delete);

            if (status == CustomerLookupListActionStatus.Success)
            {
                // categoryId is used only as a log argument; the delete itself relies on the
                // record loaded above.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCustomerLookupList"), categoryId, customerLookupList.Name));


            }
            return status;
        }

        /// <summary>
        /// 批量删除自定义列表
        /// </summary>
        /// <param name="cLListIdList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static Int32 DeleteCustomerLookupLists(Int32 categoryId, IList<Int32> cLListIdList)
        {
            Roles.CheckPrivilege();
            Int32 rowsAffected = 0;

            String deleteCustomerLookupList = string.Empty;
            // Each list is looked up and wrapped in single quotes before the batch delete, since
            // the records cannot be read afterwards. For two ids the log argument is the two
            // quoted values joined with no separator between them.
            foreach (int item in cLListIdList)
            {
                deleteCustomerLookupList += String.Format(CultureInfo.InvariantCulture, "'{0}'", GetCustomerLookupList(item));
            }

            // All the ids go to the provider in one call. An empty id list still reaches the
            // provider, and a result of 0 skips the log line; the affected-row count is returned
            // as it comes.
            rowsAffected = ProductManagerDataProvider.Instance().DeleteCustomerLookupLists(cLListIdList);
            if (rowsAffected > 0)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCustomerLookupLists"), categoryId, deleteCustomerLookupList));
            }
            return rowsAffected;
        }

        /// <summary>
        /// 删除自定义列表的图片
        /// </summary>
        /// <param name="cLListId"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static void DeleteImagesfromCustomerLookupLists(Int32 cLListId)
        {
            Roles.CheckPrivilege();

            // Image URLs are read from the list's stored items, so this must run while those items
            // still exist. Only image files are removed through HiUploader; no database rows are
            // touched here.
            IList<CustomerLookupItemInfo> items = GetCustomerLookupItems(cLListId);
            foreach (CustomerLookupItemInfo item in items)
            {
                if (!string.IsNullOrEmpty(item.ImageUrl))
                {
                    // Any exception from removing one image is swallowed, so the remaining images
                    // are still attempted and the caller gets no sign of a failure.
                    try
                    {
                        //删除图片
                        HiUploader.DeleteImage(item.ImageUrl);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Plain pass-through query with no privilege check and no log; the provider's RecordTable
        /// is returned as is.
        /// </summary>
        public static RecordTable GetUnclassifiedProducts(ProductQuery query)
        {
            return ProductManagerDataProvider.Instance().GetUnclassifiedProducts(query);
        }


        /// <summary>
        /// 批量删除自定义列表的图片
        /// </summary>
        /// <param name="cLListIdList"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static void DeleteImagesfromCustomerLookupLists(IList<Int32> cLListIdList)
        {
            // Works like the single-list overload, repeated for each list id in turn. items is
            // reassigned on each pass, and an empty id list does nothing beyond the privilege
            // check.
            Roles.CheckPrivilege();

            IList<CustomerLookupItemInfo> items = null;
            foreach (int item in cLListIdList)
            {
                items = GetCustomerLookupItems(item);
                foreach (CustomerLookupItemInfo tmpItem in items)
                {
                    if (!string.IsNullOrEmpty(tmpItem.ImageUrl))
                    {
                        try
                        {
                            //删除图片
                            HiUploader.DeleteImage(tmpItem.ImageUrl);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// 检查自定义列表是否已用于扩展属性
        /// </summary>
        /// <param name="cLListId"></param>
        /// <returns></returns>
        public static bool ExistsProductOptionsList(Int32 cLListId)
        {
            // Lets a caller check whether a list is referenced before removing it. None of the
            // delete methods in this class calls it on their own.
            return ProductManagerDataProvider.Instance().ExistsProductOptionsList(cLListId);
        }

        /// <summary>
        /// 获取自定义列表
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public static RecordSet<Int32,CustomerLookupListInfo> GetCustomerLookupLists(int categoryId,CustomerLookupListQuery query)
        {
            // Overload that takes a query object as well as the category id. The provider decides
            // how the query narrows or pages the result.
            return ProductManagerDataProvider.Instance().GetCustomerLookupLists(categoryId, query);
        }

        /// <summary>
        /// 获取自定义列表 (ProductEdit.aspx)
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public static RecordSet<Int32, CustomerLookupListInfo> GetCustomerLookupLists(int categoryId)
        {
            // Overload with the category id only, returning the same RecordSet type keyed by
            // Int32.
            return ProductManagerDataProvider.Instance().GetCustomerLookupLists(categoryId);
        }

        /// <summary>
        /// 获取自定义列表
        /// </summary>
        /// <param name="cLListId"></param>
        public static CustomerLookupListInfo GetCustomerLookupList(Int32 cLListId)
        {
            // Single-list lookup, also used by the delete and logging paths above to read a list
            // before it is removed.
            return ProductManagerDataProvider.Instance().GetCustomerLookupList(cLListId);
        }

        /// <summary>
        /// 添加自定义列表项
        /// </summary>
        /// <param name="customerLookupItem"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Add)]
        public static CustomerLookupItemActionStatus AddCustomerLookupItem(CustomerLookupItemInfo customerLookupItem)
        {
            // Unlike the list methods, the item methods call the privilege check before the null
            // test, so the check runs even when null input is then rejected with UnknowError.
            Roles.CheckPrivilege();

            if (customerLookupItem == null)
            {
                return CustomerLookupItemActionStatus.UnknowError;
            }

            CustomerLookupItemActionStatus status = CustomerLookupItemActionStatus.UnknowError;
            // Same create/update/delete dispatch pattern as for lists, here through
            // CreateUpdateDeleteCustomerLookupItem.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupItem(customerLookupItem, DataProviderAction.Create);

            if (status == CustomerLookupItemActionStatus.Success)
            {
                // On success the parent list is read again by CLListId just to put its Name in the
                // log, next to the new item's ItemValue. That costs one extra provider read per
                // successful add.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCustomerLookupItem"), GetCustomerLookupList(customerLookupItem.CLListId).Name, customerLookupItem.ItemValue));
            }
            return status;
        }

        /// <summary>
        /// 更新自定义列表项
        /// </summary>
        /// <param name="customerLookupItem"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Edit)]
        public static CustomerLookupItemActionStatus UpdateCustomerLookupItem(CustomerLookupItemInfo customerLookupItem)
        {
            Roles.CheckPrivilege();
            if (customerLookupItem == null)
            {
                return CustomerLookupItemActionStatus.UnknowError;
            }

            CustomerLookupItemActionStatus status = CustomerLookupItemActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupItem(customerLookupItem, DataProviderAction.Update);

            if (status == CustomerLookupItemActionStatus.Success)
            {
                // The update log names the parent list and the item's CLLItemId, not its value.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateCustomerLookupItem"), GetCustomerLookupList(customerLookupItem.CLListId).Name, customerLookupItem.CLLItemId));
            }
            return status;
        }

        /// <summary>
        /// 删除自定义列表项
        /// </summary>
        /// <param name="cLLItemId"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static CustomerLookupItemActionStatus DeleteCustomerLookupItem(Int32 cLListId, Int32 cLLItemId)
        {
            Roles.CheckPrivilege();

            CustomerLookupItemActionStatus status = CustomerLookupItemActionStatus.UnknowError;

            // The item is loaded before the delete so its ItemValue can still go into the log.
            // cLListId is used only to look up the list name for that log line.
            CustomerLookupItemInfo customerLookupItem = GetCustomerLookupItem(cLLItemId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCustomerLookupItem(customerLookupItem, DataProviderAction.Delete);

            if (status == CustomerLookupItemActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCustomerLookupItem"), GetCustomerLookupList(cLListId).Name, customerLookupItem.ItemValue));
            }
            return status;
        }

        /// <summary>
        /// 批量删除自定义列表项
        /// </summary>
        /// <param name="cLLItemIdList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static Int32 DeleteCustomerLookupItems(Int32 cLListId, IList<Int32> cLLItemIdList)
        {
            Roles.CheckPrivilege();
            Int32 rowsAffected = 0;

            // Deletes every item in one provider call. The log gets the list name and an empty
            // second argument, because item values are not collected beforehand.
            rowsAffected = ProductManagerDataProvider.Instance().DeleteCustomerLookupItems(cLLItemIdList);
            if (rowsAffected > 0)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCustomerLookupItems"), GetCustomerLookupList(cLListId).Name,""));
            }
            return rowsAffected;
        }

        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="cLLItemIdList"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static void DeleteImagesfromCustomerLookupItems(IList<Int32> cLLItemIdList)
        {
            // Unlike the list overloads, this makes no empty-URL test. Each item is fetched and
            // its ImageUrl passed to HiUploader inside the try, so an exception for any one item,
            // including one raised while reading its URL, is swallowed and the loop goes on.
            Roles.CheckPrivilege();

            CustomerLookupItemInfo item = null;
            foreach (int tmp in cLLItemIdList)
            {
                item = GetCustomerLookupItem(tmp);
                try
                {
                    //删除图片
                    HiUploader.DeleteImage(item.ImageUrl);
                }
                catch { }
            }

        }

        /// <summary>
        /// 检查自定义列表项是否已用于扩展属性值
        /// </summary>
        /// <param name="cLLItemId"></param>
        /// <returns></returns>
        public static bool ExistsProductOptionsItem(Int32 cLLItemId)
        {
            // Checks whether an item is referenced, for callers to use before deleting it; the
            // item delete methods here do not call it.
            return ProductManagerDataProvider.Instance().ExistsProductOptionsItem(cLLItemId);
        }



        /// <summary>
        /// 获取自定义列表项 (ProductEdit.aspx)
        /// </summary>
        /// <param name="cLListId"></param>
        /// <returns></returns>
        public static IList<CustomerLookupItemInfo> GetCustomerLookupItems(Int32 cLListId)
        {
            // Returns all items of one list. The image-removal methods above also use it as their
            // source of URLs.
            return ProductManagerDataProvider.Instance().GetCustomerLookupItems(cLListId);
        }





        /// <summary>
        /// 获取自定义列表项
        /// </summary>
        /// <param name="cLLItemId"></param>
        public static CustomerLookupItemInfo GetCustomerLookupItem(Int32 cLLItemId)
        {
            // Single-item lookup, used by the single delete and the batch image removal.
            return ProductManagerDataProvider.Instance().GetCustomerLookupItem(cLLItemId);
        }

        #endregion

        #region AttributeLookupListItem Methods

        /// <summary>
        /// 添加属性选择值
        /// </summary>
        /// <param name="attribute"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Add)]
        public static bool AddAttributeListItem(AttributeInfo attribute, DbTransaction dbTran)
        {
            // The insert runs on the DbTransaction the caller passes in, so commit, rollback and
            // disposal stay with the caller. No log entry is written and no status is mapped; the
            // provider's bool is returned.
            Roles.CheckPrivilege();
            return ProductManagerDataProvider.Instance().AddAttributeListItem(attribute, dbTran);
        }

        /// <summary>
        /// 获取某个类别下的属性，包括属性值
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public static DataSet GetAttributeSet(int categoryId)
        {
            // Returns an untyped DataSet straight from the provider, and callers read its tables
            // and columns by the layout the provider builds. No privilege check applies.
            return ProductManagerDataProvider.Instance().GetAttributeSet(categoryId);
        }


        /// <summary>
        /// 添加属性-选择值
        /// </summary>
        /// <param name="listItem"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Add)]
        public static ExtendAttributeActionStatus AddAttributeLookupListItem(AttributeListItemInfo listItem)
        {
            if (listItem == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            // Same dispatch pattern as the lookup lists, through CreateUpdateDeleteLookupListItem.
            // The null test above runs before the privilege check.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteLookupListItem(listItem, DataProviderAction.Create);

            if (status == ExtendAttributeActionStatus.Success)
            {
                // The log takes the owning AttributeId and the new value's DisplayName.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateAttributeLookupListItem"), listItem.AttributeId, listItem.DisplayName));
            }
            return status;
        }
        /// <summary>
        /// 更新属性-选择值
        /// </summary>
        /// <param name="listItem"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Edit)]
        public static ExtendAttributeActionStatus UpdateAttributeLookupListItem(AttributeListItemInfo listItem)
        {
            if (listItem == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteLookupListItem(listItem, DataProviderAction.Update);

            if (status == ExtendAttributeActionStatus.Success)
            {
                // The update log uses only the AttributeId, so it does not say which value
                // changed.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateAttributeLookupListItem"), listItem.AttributeId));
            }
            return status;
        }
        /// <summary>
        /// 删除属性-选择值
        /// </summary>
        /// <param name="listItemId"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static bool DeleteAttributeLookupListItem(Int32 listItemId)
        {
            Roles.CheckPrivilege();

            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            // The delete needs only an id, so a fresh AttributeListItemInfo with just ListItemId
            // set is sent; its other fields keep their defaults.
            AttributeListItemInfo listItem = new AttributeListItemInfo();
            listItem.ListItemId = listItemId;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteLookupListItem(listItem, DataProviderAction.Delete);

            if (status == ExtendAttributeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteAttributeLookupListItem"), listItemId));
            }
            // The status is reduced to a bool, so callers cannot tell one failure status from
            // another.
            return status == ExtendAttributeActionStatus.Success;
        }

        /// <summary>
        /// 获取属性选择值
        /// </summary>
        /// <param name="attributeId"></param>
        /// <returns></returns>
        public static IList<AttributeListItemInfo> GetAttributeLookupListItems(int attributeId)
        {
            // Values of one attribute, read straight from the provider.
            return ProductManagerDataProvider.Instance().GetAttributeLookupListItems(attributeId);
        }
        #endregion

        #region Attribute Methods

        /// <summary>
        /// 添加属性
        /// </summary>
        /// <param name="attribute"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Add)]
        public static ExtendAttributeActionStatus AddAttribute(AttributeInfo attribute)
        {
            if (attribute == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            // Add and update use their own provider methods, AddAttribute and UpdateAttribute,
            // while delete goes through CreateUpdateDeleteAttribute.
            status = ProductManagerDataProvider.Instance().AddAttribute(attribute);

            if (status == ExtendAttributeActionStatus.Success)
            {
                // The add is logged by attribute Name, and the update further down by AttributeId.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateAttribute"), attribute.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新属性
        /// </summary>
        /// <param name="attribute"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Edit)]
        public static ExtendAttributeActionStatus UpdateAttribute(AttributeInfo attribute)
        {
            if (attribute == null)
            {
                return ExtendAttributeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().UpdateAttribute(attribute);

            if (status == ExtendAttributeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateAttribute"), attribute.AttributeId));
            }
            return status;
        }


        /// <summary>
        /// 删除属性
        /// </summary>
        /// <param name="attributeId"></param>
        [PrivilegeCheck(Resource.ProductType, ResourceOperation.Delete)]
        public static bool DeleteAttribute(Int32 attributeId)
        {
            Roles.CheckPrivilege();

            ExtendAttributeActionStatus status = ExtendAttributeActionStatus.UnknowError;
            // As with list values, a bare AttributeInfo that carries only AttributeId is enough
            // for the delete.
            AttributeInfo attribute = new AttributeInfo();
            attribute.AttributeId = attributeId;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteAttribute(attribute, DataProviderAction.Delete);

            if (status == ExtendAttributeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteAttribute"), attributeId));
            }
            // The bool result is true only for Success; any other status becomes false.
            return status == ExtendAttributeActionStatus.Success;
        }

        /// <summary>
        /// 获取某一类别的扩展属性
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public static IList<AttributeInfo> GetAttributes(Int32 categoryId)
        {
            // Extended attributes of one category, with no privilege check.
            return ProductManagerDataProvider.Instance().GetAttributes(categoryId);
        }

        /// <summary>
        /// 获取属性
        /// </summary>
        /// <param name="attributeId"></param>
        /// <returns></returns>
        public static AttributeInfo GetAttribute(int attributeId)
        {
            // Single attribute by id, returned as the provider gives it.
            return ProductManagerDataProvider.Instance().GetAttrubute(attributeId);
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// 设置某个属性为允许搜索
        /// </summary>
        /// <param name="attributeId">属性ID</param>
        public static void SetAttributeAllowSearch(int attributeId)
        {
            // Changes the attribute's search flag directly through the provider, with no privilege
            // check and no log entry.
            ProductManagerDataProvider.Instance().SetAttributeAllowSearch(attributeId);
        }

        /// <summary>
        /// 获取指定属性名
        /// </summary>
        /// <param name="attributeId"></param>
        /// <returns></returns>
        public static string GetAttributeName(Int32 attributeId)
        {
            // Only the attribute's name, for callers that do not need the whole AttributeInfo.
            return ProductManagerDataProvider.Instance().GetAttributeName(attributeId);
        }
        #endregion


        #region ProductList Methods

        /// <summary>
        /// 修改商品列表
        /// </summary>
        /// <param name="productList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductList, ResourceOperation.Edit)]
        public static ProductListActionStatus UpdateProductList(ProductListInfo productList)
        {
            // Product lists only get an update here. A null argument returns UnknowError before
            // the privilege check.
            if (productList == null)
            {
                return ProductListActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ProductListActionStatus status = ProductListActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteProductList(productList, DataProviderAction.Update);
            if (status == ProductListActionStatus.Success)
            {
                // The log records only ProductListId.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateProductList"), productList.ProductListId));
            }

            return status;
        }

        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <returns></returns>
        public static IList<ProductListInfo> GetProductLists()
        {
            // All product lists, with no privilege check.
            return ProductManagerDataProvider.Instance().GetProductLists();
        }

        /// <summary>
        /// 获取商品列表信息包含所属用户
        /// </summary>
        /// <param name="productListId">商品列表id</param>
        /// <param name="userId">用户id</param>
        /// <returns></returns>
        public static ProductListInfo GetProductList(int productListId, int userId)
        {
            // Overload that also passes userId to the provider, so the returned list carries
            // information about the owning user.
            return ProductManagerDataProvider.Instance().GetProductList(productListId, userId);
        }

        /// <summary>
        /// 获取商品列表信息
        /// </summary>
        /// <param name="productListId"></param>
        /// <returns></returns>
        public static ProductListInfo GetProductList(int productListId)
        {
            // Overload keyed by list id only.
            return ProductManagerDataProvider.Instance().GetProductList(productListId);
        }


        /// <summary>
        /// Parameterless overload that returns an untyped DataSet instead of ProductListInfo
        /// objects.
        /// </summary>
        public static DataSet GetProductList()
        {
            return ProductManagerDataProvider.Instance().GetProductList();
        }
        #endregion


        #region ProductListItem Methods

        /// <summary>
        /// 批量添加商品到商品列表
        /// </summary>
        /// <param name="productListId"></param>
        /// <param name="productListItems"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductList, ResourceOperation.Add)]
        public static Int32 AddItemsToProductList(Int32 productListId, IList<ProductListItemInfo> productListItems)
        {
            // Here the privilege check runs before the empty test, so a null or empty item list
            // returns 0 after the check but without any provider call.
            Roles.CheckPrivilege();

            if (productListItems == null || productListItems.Count == 0)
            {
                return 0;
            }

            Int32 affectedRow = 0;
            // The provider inserts the whole batch and returns the affected-row count. The log
            // records the list id with that count: adding five items that all write rows logs 5,
            // and a count of 0 writes no log.
            affectedRow = ProductManagerDataProvider.Instance().AddItemsToProductList(productListId, productListItems);
            if (affectedRow > 0)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_AddProductListItem"), productListId, affectedRow));
            }

            return affectedRow;
        }

        /// <summary>
        /// 批量删除指定商品列表中的项
        /// </summary>
        /// <param name="productListId"></param>
        /// <param name="productIdList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductList, ResourceOperation.Delete)]
        public static Int32 RemoveItemsFromProductList(Int32 productListId, IList<Int32> productIdList)
        {
            Roles.CheckPrivilege();
            // A null or empty id list returns 0 without reaching the provider, after the privilege
            // check has already run.
            if (productIdList == null || productIdList.Count == 0)
            {
                return 0;
            }

            Int32 affedtedRows = 0;

            // The returned count is what the provider removed, which can be smaller than
            // productIdList.Count.
            affedtedRows = ProductManagerDataProvider.Instance().RemoveItemsFromProductList(productListId, productIdList);
            if (affedtedRows > 0)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_RemoveProductListItem"), productListId, affedtedRows));
            }

            return affedtedRows;
        }

        /// <summary>
        /// 列表商品排序降序
        /// </summary>
        public static void DescProductListItem(int productId, int productListId)
        {
            // Watch the argument order: the provider takes productListId before productId, the
            // reverse of this method's parameters. There is no privilege check and no log entry.
            ProductManagerDataProvider.Instance().UpdateProductListItemSequence(productListId, productId, SortAction.Desc);
        }

        /// <summary>
        /// 列表商品排序升序
        /// </summary>
        public static void AscProductListItem(int productId, int productListId)
        {
            // Same call as the descending move, with SortAction.ASC instead, and the same reversed
            // argument order.
            ProductManagerDataProvider.Instance().UpdateProductListItemSequence(productListId, productId, SortAction.ASC);
        }

        /// <summary>
        /// 获取商品列表名称
        /// </summary>
        /// <param name="productListId"></param>
        /// <returns></returns>
        public static string GetProductListName(int productListId)
        {
            // Returns only the list's name from the provider.
            return ProductManagerDataProvider.Instance().GetProductListName(productListId);
        }
        #endregion

        #region Category Methods

        /// <summary>
        /// 添加类别
        /// </summary>
        /// <param name="category"></param>
        [PrivilegeCheck(Resource.ProductCategory, ResourceOperation.Add)]
        public static CategoryActionStatus AddCategory(CategoryInfo category)
        {
            if (category == null)
            {
                return CategoryActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            // Category create through the shared dispatch. A null category returns UnknowError
            // before the privilege check.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCategory(category, DataProviderAction.Create);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateCategory"), category.Name));
                // The cache entry is removed only after a successful write, so a failed add leaves
                // any cached category data untouched.
                HiCache.Remove(CATEGORY_CACHEKEY);
            }
            return status;
        }

        /// <summary>
        /// 更新类别
        /// </summary>
        /// <param name="category"></param>
        [PrivilegeCheck(Resource.ProductCategory, ResourceOperation.Edit)]
        public static CategoryActionStatus UpdateCategory(CategoryInfo category)
        {
            if (category == null)
            {
                return CategoryActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCategory(category, DataProviderAction.Update);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateCategory"), category.CategoryId));
                // Removing the cache after an update keeps readers from being served the old name
                // or settings.
                HiCache.Remove(CATEGORY_CACHEKEY);
            }
            return status;
        }

        /// <summary>
        /// No privilege attribute and no log entry, but the category cache is still cleared so the
        /// new order becomes visible.
        /// </summary>
        public static void SwapCategorySequence(Int32 categoryId, Int32 categoryId2)
        {
            // If either id is zero or negative, the method returns without a provider call or
            // cache removal; for example (5, 0) does nothing.
            if (categoryId2 <= 0 || categoryId <= 0)
                return;

            ProductManagerDataProvider.Instance().SwapCategorySequence(categoryId, categoryId2);
            HiCache.Remove(CATEGORY_CACHEKEY);
        }


        /// <summary>
        /// 删除类别
        /// </summary>
        /// <param name="categoryId"></param>
        [PrivilegeCheck(Resource.ProductCategory, ResourceOperation.Delete)]
        public static CategoryActionStatus DeleteCategory(Int32 categoryId)
        {
            Roles.CheckPrivilege();

            CategoryActionStatus status = CategoryActionStatus.UnknowError;

            // A CategoryInfo built from the id alone is enough for the delete action.
            CategoryInfo category = new CategoryInfo(categoryId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteCategory(category, DataProviderAction.Delete);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteCategory"), category.CategoryId));
                HiCache.Remove(CATEGORY_CACHEKEY);
            }
            return status;
        }

        /// <summary>
        /// 替置商品类别
        /// </summary>
        /// <param name="fromCategoryId"></param>
        /// <param name="toCategory"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductCategory, ResourceOperation.Edit)]
        public static int DisplaceCategory(Int32 fromCategoryId, Int32 toCategory)
        {
            Roles.CheckPrivilege();
            // Returns the provider's count unchanged, with no log entry and no cache removal, so
            // cached category data stays as it was after the move.
            return ProductManagerDataProvider.Instance().DisplaceCategory(fromCategoryId, toCategory);
        }
        #endregion

        #region Supplier Methods

        /// <summary>
        /// 创建供货商资料
        /// </summary>
        /// <param name="supplier">供货商资料
        /// </param>
        /// <returns>
        /// 返回操作结果
        /// </returns>
        [PrivilegeCheck(Resource.ProductSupplier, ResourceOperation.Add)]
        public static SupplierActionStatus CreateSupplier(SupplierInfo supplier)
        {
            // For suppliers the privilege check comes before the null test, so a null supplier
            // returns UnknowError only after the check.
            Roles.CheckPrivilege();

            if (supplier == null)
                return SupplierActionStatus.UnknowError;

            SupplierActionStatus status = SupplierActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Create);

            if (status == SupplierActionStatus.Success)
            {
                // A new supplier is logged by Name; the update and delete further down log the
                // SupplierId.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateSupplier"), supplier.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新供货商资料
        /// </summary>
        /// <param name="supplier">供货商资料
        /// </param>
        /// <returns>
        /// 返回操作结果
        /// </returns>
        [PrivilegeCheck(Resource.ProductSupplier, ResourceOperation.Edit)]
        public static SupplierActionStatus UpdateSupplier(SupplierInfo supplier)
        {
            Roles.CheckPrivilege();

            if (supplier == null)
                return SupplierActionStatus.UnknowError;

            SupplierActionStatus status = SupplierActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Update);

            if (status == SupplierActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateSupplier"), supplier.SupplierId));
            }

            return status;
        }

        /// <summary>
        /// 删除供货商
        /// </summary>
        /// <remarks>
        /// 依赖约束:
        ///		表Hishop_Products中存在引用表Hishop_Supplier.SupplierId的非空记录
        /// </remarks>
        /// <param name="supplierId">供货商标识</param>
        /// <returns>
        /// 如果操作成功,返回true,否则false
        /// </returns>
        [PrivilegeCheck(Resource.ProductSupplier, ResourceOperation.Delete)]
        public static bool DeleteSupplier(Int32 supplierId)
        {
            Roles.CheckPrivilege();

            SupplierActionStatus status = SupplierActionStatus.UnknowError;

            // Delete sends a SupplierInfo built only from the id.
            SupplierInfo supplier = new SupplierInfo(supplierId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Delete);

            if (status == SupplierActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteSupplier"), supplierId));
            }
            // Any status other than Success, including a refusal while products still reference
            // the supplier, comes back as false.
            return status == SupplierActionStatus.Success;
        }

        /// <summary>
        /// 获取现有的供货商列表
        /// </summary>
        /// <returns>
        /// 供货商列表
        /// </returns>
        public static IList<SupplierInfo> GetSuppliers()
        {
            // Every supplier, with no privilege check.
            return ProductManagerDataProvider.Instance().GetSuppliers();
        }

        /// <summary>
        /// 获取供货商的信息
        /// </summary>
        /// <param name="supplierId">供货商标识
        /// </param>
        /// <returns>供货商的详细信息
        /// </returns>
        public static SupplierInfo GetSupplier(Int32 supplierId)
        {
            // One supplier by id, straight from the provider.
            return ProductManagerDataProvider.Instance().GetSupplier(supplierId);
        }
        #endregion

        #region RelatedType Methods

        /// <summary>
        /// 创建关联类型
        /// </summary>
        /// <param name="relatedType"></param>
        [PrivilegeCheck(Resource.RelatedProductType, ResourceOperation.Add)]
        public static RelatedTypeActionStatus CreateRelatedType(RelatedTypeInfo relatedType)
        {
            // Related types follow the same pattern: a null argument returns UnknowError before
            // the privilege check.
            if (relatedType == null)
            {
                return RelatedTypeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            RelatedTypeActionStatus status = RelatedTypeActionStatus.UnknowError;
            // Creation goes through CreateUpdateDeleteRelatedType with DataProviderAction.Create,
            // and its status is returned as is.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteRelatedType(relatedType, DataProviderAction.Create);

            if (status == RelatedTypeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateRelatedType"), relatedType.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新关联类型
        /// </summary>
        /// <param name="relatedType"></param>
        [PrivilegeCheck(Resource.RelatedProductType, ResourceOperation.Edit)]
        public static RelatedTypeActionStatus UpdateRelatedType(RelatedTypeInfo relatedType)
        {
            if (relatedType == null)
            {
                return RelatedTypeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            RelatedTypeActionStatus status = RelatedTypeActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteRelatedType(relatedType, DataProviderAction.Update);

            if (status == RelatedTypeActionStatus.Success)
            {
                // The update log uses RelatedTypeId.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateRelatedType"), relatedType.RelatedTypeId));
            }
            return status;
        }

        /// <summary>
        /// 删除关联类型
        /// </summary>
        /// <param name="relatedTypeId"></param>
        [PrivilegeCheck(Resource.RelatedProductType, ResourceOperation.Delete)]
        public static RelatedTypeActionStatus DeleteRelatedType(Int32 relatedTypeId)
        {
            Roles.CheckPrivilege();

            RelatedTypeActionStatus status = RelatedTypeActionStatus.UnknowError;

            // The related type is loaded before the delete so its Name can be logged afterwards;
            // the loaded object is what the provider deletes.
            RelatedTypeInfo relatedType = GetRelatedType(relatedTypeId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteRelatedType(relatedType, DataProviderAction.Delete);

            if (status == RelatedTypeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteRelatedType"), relatedType.Name));
            }
            return status;
        }

        /// <summary>
        /// 批量删除关联类型
        /// </summary>
        /// <param name="relatedTypeIdList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.RelatedProductType, ResourceOperation.Delete)]
        public static RelatedTypeActionStatus DeleteRelatedTypes(IList<Int32> relatedTypeIdList)
        {
            Roles.CheckPrivilege();

            RelatedTypeActionStatus status = RelatedTypeActionStatus.UnknowError;

            int rowsAffected = 0;
            string deleteRelatedName = string.Empty;
            // Names are collected before the batch delete, while the rows still exist. Each Name
            // is wrapped in single quotes and the results are joined with no separator, so types
            // named A and B give 'A''B'.
            foreach (int item in relatedTypeIdList)
            {
                deleteRelatedName += String.Format(CultureInfo.InvariantCulture, "'{0}'", GetRelatedType(item).Name);
            }


            rowsAffected = ProductManagerDataProvider.Instance().DeleteRelatedTypes(relatedTypeIdList);
            // Success requires the affected-row count to equal the number of ids. With three ids
            // and two rows deleted, the result is UnknowError and nothing is logged. An empty id
            // list with 0 rows counts as Success.
            if (rowsAffected == relatedTypeIdList.Count)
            {
                status = RelatedTypeActionStatus.Success;
            }
            else
            {
                status = RelatedTypeActionStatus.UnknowError;
            }

            if (status == RelatedTypeActionStatus.Success)
            {
                // The log line is written only on full success, with the quoted names gathered
                // before the delete.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteRelatedTypes"), deleteRelatedName));
            }
            return status;
        }

        /// <summary>
        /// 获取商品关联类型
        /// </summary>
        /// <returns></returns>
        public static IList<RelatedTypeInfo> GetRelatedTypes()
        {
            // All related types, with no privilege check.
            return ProductManagerDataProvider.Instance().GetRelatedTypes();
        }

        /// <summary>
        /// 获取关联类型
        /// </summary>
        /// <param name="relatedTypeId"></param>
        /// <returns></returns>
        public static RelatedTypeInfo GetRelatedType(int relatedTypeId)
        {
            // One related type by id, also used by both delete methods to read Name before
            // removal.
            return ProductManagerDataProvider.Instance().GetRelatedType(relatedTypeId);
        }

        #endregion

        #region 特殊商品图片类型
        /// <summary>
        /// 添加特殊商品图片类型
        /// </summary>
        /// <param name="imageType"></param>
        [PrivilegeCheck(Resource.ProductImageType, ResourceOperation.Add)]
        public static ImageTypeActionStatus AddImageType(ImageTypeInfo imageType)
        {
            // Image types follow the same pattern as related types: a null argument returns
            // UnknowError before the privilege check.
            if (imageType == null)
            {
                return ImageTypeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            // Create through CreateUpdateDeleteImageType, and the provider's status is returned
            // unchanged.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteImageType(imageType, DataProviderAction.Create);

            if (status == ImageTypeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateImageType"), imageType.Name));
            }
            return status;
        }

        /// <summary>
        /// 更新特殊商品图片类型
        /// </summary>
        /// <param name="imageType"></param>
        [PrivilegeCheck(Resource.ProductImageType, ResourceOperation.Edit)]
        public static ImageTypeActionStatus UpdateImageType(ImageTypeInfo imageType)
        {
            if (imageType == null)
            {
                return ImageTypeActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteImageType(imageType, DataProviderAction.Update);

            if (status == ImageTypeActionStatus.Success)
            {
                // The update log uses ImageTypeId; create and delete log the Name.
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateImageType"), imageType.ImageTypeId));
            }
            return status;
        }

        /// <summary>
        /// 删除特殊商品图片类型
        /// </summary>
        /// <param name="imageTypeId"></param>
        [PrivilegeCheck(Resource.ProductImageType, ResourceOperation.Delete)]
        public static ImageTypeActionStatus DeleteImageType(Int32 imageTypeId)
        {
            Roles.CheckPrivilege();

            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;

            // The image type is loaded before the delete so its Name survives for the log line.
            ImageTypeInfo imageType = GetImageType(imageTypeId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteImageType(imageType, DataProviderAction.Delete);

            if (status == ImageTypeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteImageType"), imageType.Name));
            }
            return status;
        }

        /// <summary>
        /// 批量删除特殊商品图片类型
        /// </summary>
        /// <param name="imageTypeIdList"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductImageType, ResourceOperation.Delete)]
        public static ImageTypeActionStatus DeleteImageTypes(IList<Int32> imageTypeIdList)
        {
            Roles.CheckPrivilege();

            ImageTypeActionStatus status = ImageTypeActionStatus.UnknowError;

            int rowsAffected = 0;
            string deleteName = string.Empty;
            // Builds the same back-to-back quoted list of names as DeleteRelatedTypes, again
            // before the rows are removed.
            foreach (int item in imageTypeIdList)
            {
                deleteName += String.Format(CultureInfo.InvariantCulture, "'{0}'", GetImageType(item).Name);
            }

            rowsAffected = ProductManagerDataProvider.Instance().DeleteImageTypes(imageTypeIdList);
            // Any difference between the affected rows and the id count, such as 4 ids with 3 rows
            // removed, makes the result UnknowError and suppresses the log.
            if (rowsAffected == imageTypeIdList.Count)
            {
                status = ImageTypeActionStatus.Success;
            }
            else
            {
                status = ImageTypeActionStatus.UnknowError;
            }

            if (status == ImageTypeActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteImageTypes"), deleteName));
            }
            return status;
        }

        /// <summary>
        /// 获取特殊商品图片类型
        /// </summary>
        /// <returns></returns>
        public static IList<ImageTypeInfo> GetImageTypes()
        {
            // All image types, with no privilege check.
            return ProductManagerDataProvider.Instance().GetImageTypes();
        }

        /// <summary>
        /// 获取特殊商品图片类型
        /// </summary>
        /// <returns></returns>
        public static ImageTypeInfo GetImageType(int imageTypeId)
        {
            // One image type by id, used by both delete methods before removal.
            return ProductManagerDataProvider.Instance().GetImageType(imageTypeId);
        }

        #endregion

        #region 品牌类别

        /// <summary>
        /// Brand operations report with CategoryActionStatus. The delete sends a BrandCategoryInfo
        /// with only BrandId set, returns true only on Success, and clears the brand cache key only
        /// in that case.
        /// </summary>
        [PrivilegeCheck(Resource.ProductBrand, ResourceOperation.Delete)]
        public static bool DeleteBrandCategory(int brandId)
        {
            Roles.CheckPrivilege();

            CategoryActionStatus status = CategoryActionStatus.UnknowError;

            BrandCategoryInfo brandCategory = new BrandCategoryInfo();
            brandCategory.BrandId = brandId;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Delete);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteBrand"), brandCategory.BrandId));
                HiCache.Remove(BRANDCATEGORY_CACHEKEY);
            }
            return status == CategoryActionStatus.Success;
        }

        /// <summary>
        /// Update passes the caller's object through. A null object returns UnknowError before the
        /// privilege check, and the brand cache is cleared only on Success.
        /// </summary>
        [PrivilegeCheck(Resource.ProductBrand, ResourceOperation.Edit)]
        public static CategoryActionStatus UpdateBrandCategory(BrandCategoryInfo brandCategory)
        {
            if (brandCategory == null)
            {
                return CategoryActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Update);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateBrand"), brandCategory.BrandId));
                HiCache.Remove(BRANDCATEGORY_CACHEKEY);
            }
            return status;
        }

        /// <summary>
        /// Create logs the BrandName instead of an id and, like update and delete, removes
        /// BRANDCATEGORY_CACHEKEY only after a successful write.
        /// </summary>
        [PrivilegeCheck(Resource.ProductBrand, ResourceOperation.Add)]
        public static CategoryActionStatus AddBrandCategory(BrandCategoryInfo brandCategory)
        {
            if (brandCategory == null)
            {
                return CategoryActionStatus.UnknowError;
            }

            Roles.CheckPrivilege();
            CategoryActionStatus status = CategoryActionStatus.UnknowError;
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Create);

            if (status == CategoryActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateBrand"), brandCategory.BrandName));
                HiCache.Remove(BRANDCATEGORY_CACHEKEY);
            }
            return status;
        }
        #endregion

        #region 礼品卡
        /// <summary>
        /// Each card is encrypted in place before insertion, so the caller's objects hold
        /// ciphertext after the call; tmpCardList holds those same references. The result is true
        /// only when the inserted rows equal the card count: 10 cards and 10 rows give true, 9 rows
        /// give false. An empty list gives true only if the provider reports 0.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Add)]
        public static bool AddGiftRechargeableCard(Int32 giftId, IList<GiftRechargeableCardInfo> cardList)
        {
            Roles.CheckPrivilege();

            if (cardList == null)
            {
                return false;
            }

            IList<GiftRechargeableCardInfo> tmpCardList = new List<GiftRechargeableCardInfo>();
            foreach (GiftRechargeableCardInfo card in cardList)
            {
                //加密
                EncryptGiftCard(card);
                tmpCardList.Add(card);
            }

            Int32 rowsAffected = ProductManagerDataProvider.Instance().AddGiftRechargeableCard(giftId, tmpCardList);
            return (rowsAffected == cardList.Count);
        }

        /// <summary>
        /// Builds a new RecordSet. Each card from the provider is decrypted in place and then added
        /// to RecordDictionary under its CardId. TotalRecords is copied from the provider's result,
        /// not counted from the items added here.
        /// </summary>
        public static RecordSet<long,GiftRechargeableCardInfo> GetGiftCardList(GiftCardQuery query)
        {
            RecordSet<long, GiftRechargeableCardInfo> cards = new RecordSet<long, GiftRechargeableCardInfo>();
            RecordSet<long, GiftRechargeableCardInfo> tmpCards = ProductManagerDataProvider.Instance().GetGiftCardList(query);

            foreach (GiftRechargeableCardInfo item in tmpCards.Items)
            {
                //解密
                DecryptGiftCard(item);
                cards.RecordDictionary.Add(item.CardId, item);
            }
            cards.TotalRecords = tmpCards.TotalRecords;
            return cards; 
        }

        /// <summary>
        /// A card the provider does not find comes back null; DecryptGiftCard ignores null, so null
        /// is returned unchanged.
        /// </summary>
        public static GiftRechargeableCardInfo GetGiftCard(Int64 cardId)
        {
            GiftRechargeableCardInfo card = ProductManagerDataProvider.Instance().GetGiftCard(cardId);
            DecryptGiftCard(card);
            return card;
        }

        /// <summary>
        /// The card passed in is encrypted in place before saving, so the caller's object holds
        /// ciphertext afterwards. A null card skips encryption and is handed to the provider as is.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Edit)]
        public static bool EditGiftRechargeableCard(GiftRechargeableCardInfo card)
        {
            Roles.CheckPrivilege();

            //加密
            EncryptGiftCard(card);

           return ProductManagerDataProvider.Instance().EditGiftRechargeableCard(card);
        }

        /// <summary>
        /// Removes one card by its Int64 id and returns the provider's bool.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Delete)]
        public static bool RemoveGiftRechargeableCard(Int64 cardId)
        {
            Roles.CheckPrivilege();
            return ProductManagerDataProvider.Instance().RemoveGiftRechargeableCard(cardId);
        }

        /// <summary>
        /// Batch overload scoped to one giftId. It returns the provider's count, which callers can
        /// compare with cardList.Count.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Delete)]
        public static Int32 RemoveGiftRechargeableCard(Int32 giftId, IList<Int64> cardList)
        {
            Roles.CheckPrivilege();
            return ProductManagerDataProvider.Instance().RemoveGiftRechargeableCard(giftId, cardList);
        }

        /// <summary>
        /// Id-to-name map of products of the given type, with no privilege check.
        /// </summary>
        public static Dictionary<Int32, String> GetProducts(ProductType productType)
        {
            return ProductManagerDataProvider.Instance().GetProducts(productType);
        }

        /// <summary>
        /// Same map, with a nullable categoryId passed to the provider exactly as given.
        /// </summary>
        public static Dictionary<Int32, String> GetProducts(ProductType productType, Int32? categoryId)
        {
            return ProductManagerDataProvider.Instance().GetProducts(productType, categoryId);
        }

        /// <summary>
        /// A null card is ignored, and a null or empty Numero or Password is left as it is, so
        /// empty values are stored unencrypted. Each call encrypts again, so running it twice on
        /// one object needs two decrypts to get the plaintext back.
        /// </summary>
        internal static void EncryptGiftCard(GiftRechargeableCardInfo card)
        {
            if (card == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(card.Numero))
            {
                card.Numero = Cryptographer.EncryptSymmetric(card.Numero);
            }
            if (!string.IsNullOrEmpty(card.Password))
            {
                card.Password = Cryptographer.EncryptSymmetric(card.Password);
            }
        }

        /// <summary>
        /// Mirrors EncryptGiftCard with the same empty tests, so a field stored empty comes back
        /// empty rather than going through decryption.
        /// </summary>
        internal static void DecryptGiftCard(GiftRechargeableCardInfo card)
        {
            if (card == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(card.Numero))
            {
                card.Numero = Cryptographer.DecryptSymmetric(card.Numero);
            }
            if (!string.IsNullOrEmpty(card.Password))
            {
                card.Password = Cryptographer.DecryptSymmetric(card.Password);
            }
        }

        #endregion

        #region 数字仓库
        /// <summary>
        /// Same flow as the gift cards, but the null test comes before the privilege check. These
        /// methods use the GiftCard resource in their PrivilegeCheck attributes.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Add)]
        public static bool AddDigitInventoryItem(Int32 productId, IList<DigitInventoryItemInfo> digitItemList)
        {
            if (digitItemList == null)
            {
                return false;
            }

            Roles.CheckPrivilege();

            IList<DigitInventoryItemInfo> tmpItemList = new List<DigitInventoryItemInfo>();
            foreach (DigitInventoryItemInfo card in digitItemList)
            {
                //加密
                EncryptDigitCard(card);
                tmpItemList.Add(card);
            }

            // The encrypted items go to the provider in one call. The result is true only when
            // every item produced a row, so 4 items with 4 rows give true.
            Int32 rowsAffected = ProductManagerDataProvider.Instance().AddDigitInventoryItem(productId, tmpItemList );
            return (rowsAffected == digitItemList.Count);
        }

        /// <summary>
        /// Decrypts each item in place and keys it by CardId in a new RecordSet, copying
        /// TotalRecords from the provider's result as the gift-card list does.
        /// </summary>
        public static RecordSet<long, DigitInventoryItemInfo> GetDigitInventoryList(DigitInventoryQuery query)
        {
            RecordSet<long, DigitInventoryItemInfo> cards = new RecordSet<long, DigitInventoryItemInfo>();
            RecordSet<long, DigitInventoryItemInfo> tmpCards = ProductManagerDataProvider.Instance().GetDigitInventoryList(query);

            foreach (DigitInventoryItemInfo item in tmpCards.Items)
            {
                //解密
                DecryptDigitCard(item);
                cards.RecordDictionary.Add(item.CardId, item);
            }
            cards.TotalRecords = tmpCards.TotalRecords;
            return cards;
        }


        /// <summary>
        /// Encrypts the passed item in place before the update, so the caller sees ciphertext
        /// afterwards.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Edit)]
        public static bool EditDigitInventoryItem(DigitInventoryItemInfo card)
        {
            Roles.CheckPrivilege();

            //加密
            EncryptDigitCard(card);

            return ProductManagerDataProvider.Instance().EditDigitInventoryItem(card);
        }

        /// <summary>
        /// Removes one inventory item by id and returns the provider's bool.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Delete)]
        public static bool RemoveDigitInventoryItem(Int64 cardId)
        {
            Roles.CheckPrivilege();
            return ProductManagerDataProvider.Instance().RemoveDigitInventoryItem(cardId);
        }

        /// <summary>
        /// Batch removal scoped to one productId; it returns the provider's count of removed items.
        /// </summary>
        [PrivilegeCheck(Resource.GiftCard, ResourceOperation.Delete)]
        public static Int32 RemoveDigitInventoryItem(Int32 productId, IList<Int64> cardList)
        {
            Roles.CheckPrivilege();
            return ProductManagerDataProvider.Instance().RemoveDigitInventoryItem(productId, cardList);
        }

        /// <summary>
        /// Same rules as EncryptGiftCard: null cards and empty fields are skipped, and every call
        /// encrypts again.
        /// </summary>
        internal static void EncryptDigitCard(DigitInventoryItemInfo card)
        {
            if (card == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(card.Numero))
            {
                card.Numero = Cryptographer.EncryptSymmetric(card.Numero);
            }
            if (!string.IsNullOrEmpty(card.Password))
            {
                card.Password = Cryptographer.EncryptSymmetric(card.Password);
            }
        }

        /// <summary>
        /// Decrypts only non-empty fields, so an empty value stored by EncryptDigitCard comes back
        /// empty.
        /// </summary>
        internal static void DecryptDigitCard(DigitInventoryItemInfo card)
        {
            if (card == null)
            {
                return;
            }

            if (!string.IsNullOrEmpty(card.Numero))
            {
                card.Numero = Cryptographer.DecryptSymmetric(card.Numero);
            }
            if (!string.IsNullOrEmpty(card.Password))
            {
                card.Password = Cryptographer.DecryptSymmetric(card.Password);
            }
        }

        #endregion

        #region 礼品管理

        #region 原始礼品(老版本)
        /// <summary>
        /// 创建礼品
        /// </summary>
        [PrivilegeCheck(Resource.Gift, ResourceOperation.Add)]
        public static GiftActionStatus AddGift(GiftInfo gift)
        {
            // The status starts as UnknowError and is returned as is for null input, before any
            // privilege check.
            GiftActionStatus status = GiftActionStatus.UnknowError;
            if (gift == null)
            {
                return status;
            }

            Roles.CheckPrivilege();
            // Gifts use the shared CreateUpdateDeleteGift dispatch; the add is logged by Name and
            // the update by GiftId.
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Create);

            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateGift"), gift.Name));
            }
            return status;
        }
        /// <summary>
        /// 更新礼品
        /// </summary>
        [PrivilegeCheck(Resource.Gift, ResourceOperation.Edit)]
        public static GiftActionStatus UpdateGift(GiftInfo gift)
        {
            // The update follows the same null-first order as AddGift.
            GiftActionStatus status = GiftActionStatus.UnknowError;

            if (gift == null)
            {
                return status;
            }

            Roles.CheckPrivilege();
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Update);

            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateGift"), gift.GiftId));
            }
            return status;
        }

        /// <summary>
        /// 删除礼品
        /// </summary>
        /// <remarks>
        /// 最好做逻辑删除。(此处做全删除)
        /// </remarks>
        /// <param name="giftId"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.Gift, ResourceOperation.Delete)]
        public static bool DeleteGift(Int32 giftId)
        {
            Roles.CheckPrivilege();

            GiftActionStatus status = GiftActionStatus.UnknowError;

            // The delete sends a GeneralGiftInfo built from the id alone, and the result is
            // reduced to a bool that is true only on Success.
            GeneralGiftInfo gift = new GeneralGiftInfo(giftId);
            status = ProductManagerDataProvider.Instance().CreateUpdateDeleteGift(gift, DataProviderAction.Delete);

            if (status == GiftActionStatus.Success)
            {
                EventLogs.WriteOperationLog(String.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteGift"), giftId));
            }
            return status == GiftActionStatus.Success;
        }


        /// <summary>
        /// Gift search by query, passed through without a privilege check.
        /// </summary>
        public static Lanvoza.SystemServices.RecordSet<Int32, GiftInfo> SearchGift(GiftQuery query)
        {
            return ProductManagerDataProvider.Instance().SearchGift(query);
        }


        /// <summary>
        /// Gifts filtered by GiftTypes, straight from the provider.
        /// </summary>
        public static IList<GiftInfo> GetGiftList(GiftTypes giftType)
        {
            return ProductManagerDataProvider.Instance().GetGiftList(giftType);
        }

        /// <summary>
        /// Changes the gift's enabled state through the provider, with no privilege check and no
        /// log entry.
        /// </summary>
        public static void SetGiftEnable(Int32 giftId)
        {
            ProductManagerDataProvider.Instance().SetGiftEnable(giftId);
        }

        #endregion

        #endregion

        #region 商品咨询
        /// <summary>
        /// Products used by the consultation pages, as a DataSet, with no privilege check.
        /// </summary>
        public static DataSet GetConsultationProducts()
        {
            return ProductManagerDataProvider.Instance().GetConsultationProducts();
        }

        /// <summary>
        /// The provider fills total through the out parameter, and this method returns it unchanged
        /// next to the DataSet.
        /// </summary>
        public static DataSet GetConsultationsReplyed(ProductConsultationsQuery query, out Int32 total)
        {
            return ProductManagerDataProvider.Instance().GetConsultationsReplyed(query, out total);
        }

        /// <summary>
        /// One consultation by id.
        /// </summary>
        public static ProductConsultationInfo GetProductConsultation(Int32 consultationId)
        {
            return ProductManagerDataProvider.Instance().GetProductConsultation(consultationId);
        }

        [PrivilegeCheck(Resource.ProductConsultation, ResourceOperation.Edit)]
        public static Int32 UpdateProductConsultation(ProductConsultationInfo productConsultation)
        {
            Roles.CheckPrivilege();

            // Returns the provider's affected-row count. No operation log is written for
            // consultations, unlike the catalog edits above.
            Int32 rowsAffected = ProductManagerDataProvider.Instance().UpdateProductConsultation(productConsultation);

            return rowsAffected;
        }

        [PrivilegeCheck(Resource.ProductConsultation, ResourceOperation.Delete)]
        public static Int32 DeleteProductConsultation(Int32 consultationId)
        {
            Roles.CheckPrivilege();

            // Deletes one consultation by id and returns the provider's count.
            return ProductManagerDataProvider.Instance().DeleteProductConsultation(consultationId);
        }

        /// <summary>
        /// 删除商品的咨询
        /// </summary>
        /// <param name="ptId"></param>
        [PrivilegeCheck(Resource.ProductConsultation, ResourceOperation.Delete)]
        public static Int32 DeleteProductConsultations(Int32 ptId)
        {
            Roles.CheckPrivilege();

            // Removes the consultations under ptId in one provider call and returns the
            // affected-row count.
            return ProductManagerDataProvider.Instance().DeleteProductConsultations(ptId);
        }
        #endregion

        #region 商品评论
        /// <summary>
        /// 获取商品评论
        /// </summary>
        /// <param name="reviewQuery"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        public static DataSet GetProductReviews(ProductQuery reviewQuery, out Int32 total, int status)
        {
            // The status argument and the out total go straight through to the provider, so their
            // meaning is set there.
            return ProductManagerDataProvider.Instance().GetProductReviews(reviewQuery, out total, status);
        }
        /// <summary>
        /// 获取商品评论
        /// </summary>
        /// <param name="reviewId"></param>
        /// <returns></returns>
        public static ProductReviewInfo GetProductReview(Int32 reviewId)
        {
            // One review by id, with no privilege check.
            return ProductManagerDataProvider.Instance().GetProductReview(reviewId);
        }


        /// <summary>
        /// 审核商品评论为已通过
        /// </summary>
        /// <param name="reviewId"></param>
        /// <returns></returns>
        [PrivilegeCheck(Resource.ProductReview, ResourceOperation.Edit)]
        public static Int32 TopProductReview(Int64 reviewId)
        {
            Roles.CheckPrivilege();

            // Review ids are Int64 here, while product ids are Int32; the provider's count is
            // returned as is.
            return ProductManagerDataProvider.Instance().TopProductReview(reviewId);
        }

        /// <summary>
        /// 删除该商品所有评论
        /// </summary>
        /// <param name="productId"></param>
        [PrivilegeCheck(Resource.ProductReview, ResourceOperation.Delete)]
        public static Int32 DeleteProductReviews(Int32 productId)
        {
            Roles.CheckPrivilege();

            // Removes every review of a product in one call and returns the affected-row count.
            return ProductManagerDataProvider.Instance().DeleteProductReviews(productId);
        }

        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="reviewId"></param>
        [PrivilegeCheck(Resource.ProductReview, ResourceOperation.Delete)]
        public static Int32 DeleteProductReview(Int64 reviewId)
        {
            Roles.CheckPrivilege();

            // Deletes one review and returns the provider's count; callers can treat 0 as nothing
            // deleted.
            return ProductManagerDataProvider.Instance().DeleteProductReview(reviewId);
        }

        /// <summary>
        /// 删除商品评论回复
        /// </summary>
        /// <param name="replyId"></param>
        [PrivilegeCheck(Resource.ProductReview, ResourceOperation.Delete)]
        public static Int32 DeleteProductReviewReply(Int64 replyId)
        {
            Roles.CheckPrivilege();

            // Deletes one reply by its Int64 id and returns the provider's count.
            return ProductManagerDataProvider.Instance().DeleteProductReviewReply(replyId);
        }
        #endregion

        #region 商品热搜词
        /// <summary>
        /// 删除商品热搜词
        /// </summary>
        /// <param name="hid"></param>
        public static void DeleteHotKeywords(Int32 hid)
        {
            // The hot-keyword methods have no privilege attribute or check, write no log and
            // return nothing, so callers get no result to act on.
            ProductManagerDataProvider.Instance().DeleteHotKeywords(hid);
        }

        /// <summary>
        /// 更换商品热搜词排序
        /// </summary>
        /// <param name="hid"></param>
        /// <param name="replaceHid"></param>
        public static void SwapHotWordsSequence(Int32 hid, Int32 replaceHid)
        {
            // Swaps the order positions of the two keyword entries through the provider, with no
            // guard on the ids, unlike SwapCategorySequence.
            ProductManagerDataProvider.Instance().SwapHotWordsSequence(hid, replaceHid);
        }

        /// <summary>
        /// 更新商品热搜词
        /// </summary>
        /// <param name="hid"></param>
        /// <param name="hotKeyWords"></param>
        public static void UpdateHotWords(Int32 hid, string hotKeyWords)
        {
            // Replaces the text of keyword entry hid with hotKeyWords, passed to the provider
            // unchanged.
            ProductManagerDataProvider.Instance().UpdateHotWords(hid, hotKeyWords);
        }
        #endregion
    }
}
