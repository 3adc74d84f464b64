/*
 * Serves the storefront's signed-in user area as a static facade over favorites, shipping
 * addresses, payment modes, orders, coupons, points, reviews, group purchases, balances and card
 * records, mostly by forwarding to the AccountDataProvider or MemberDataProvider singletons. Many
 * methods take the user from HiContext.Current.User instead of a parameter. Order actions first
 * load the order's current status code, parse it into OrderStatus and ask StatusToActionMapper
 * whether the action is allowed before any write. Refund paths run several writes in one
 * transaction on a connection from the configured DataHelperProvider. Payment mode secrets are
 * encrypted before writes and decrypted after single reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using System.Security.Cryptography;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using Lanvoza.Messages;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Business
{
	/// <summary>
	/// Holds no state of its own and every member is static, so methods that read
	/// HiContext.Current.User need a current user set for the request.
	/// </summary>
	public sealed class UserControlPanel
	{
		/// <summary>
		/// Chooses the agent or member favorites query from IsAgent and passes the same UserId,
		/// tags and page to either one.
		/// </summary>
		public static RecordSet<int, FavoriteBrowseItem> GetFavorite(string tags, Pagination page)
		{
			User currentUser = HiContext.Current.User;
			if (currentUser.IsAgent)
			{
				return AccountDataProvider.Instance().GetFavoriteByAgent(currentUser.UserId, tags, page);
			}
			else
			{
				return AccountDataProvider.Instance().GetFavoriteByMember(currentUser.UserId, tags, page);
			}
		}

		public static int UpdateFavorite(int favoriteId, string tags, string remark)
		{
			return AccountDataProvider.Instance().UpdateFavorite(favoriteId, tags, remark);
		}

		public static int DeleteFavorite(int favoriteId)
		{
			return AccountDataProvider.Instance().DeleteFavorite(favoriteId);
		}
		public static bool IsInFavorite(int userId, int productId)
		{
			return AccountDataProvider.Instance().IsInFavorite(userId, productId);
		}
		/// <summary>
		/// Checks membership first and returns 0 without writing when the product is already a
		/// favorite; only otherwise does it return the provider's insert result, so a repeated call
		/// for the same userId and productId yields 0.
		/// </summary>
		public static int AddProductToFavorite(int userId, int productId, string tags, string remark)
		{
			if (!AccountDataProvider.Instance().IsInFavorite(userId, productId))
			{
				return AccountDataProvider.Instance().AddProductToFavorite(userId, productId, tags, remark);
			}
			return 0;
		}

		public static ShippingAddressActionStatus CreateShippingAddress(ShippingAddressInfo shippingAddress)
		{
			// A null address returns UnknowError before any provider call.
			if (shippingAddress == null)
			{
				return ShippingAddressActionStatus.UnknowError;
			}
			ShippingAddressActionStatus status = ShippingAddressActionStatus.UnknowError;
			if (UserControlPanel.ShippingAddressRegionExitis(shippingAddress.UserId, shippingAddress.RegionId))
			{
				status = AccountDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Update);
			}
			else
			{
				status = AccountDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Create);
			}
			return status;
		}

		public static ShippingAddressActionStatus UpdateShippingAddress(ShippingAddressInfo shippingAddress)
		{
			// Null input gets UnknowError; otherwise the provider's status is passed back
			// unchanged.
			if (shippingAddress == null)
			{
				return ShippingAddressActionStatus.UnknowError;
			}

			return AccountDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Update);
		}

		public static bool DeleteShippingAddress(int shippingId)
		{
			// Only the shipping id is meaningful here; the remaining fields are int.MinValue or
			// null, and the provider is asked to delete by this object.
			ShippingAddressInfo shippingAddress = new ShippingAddressInfo(int.MinValue, shippingId, int.MinValue, null, null, null, null, null, null);
			// Collapses the status to a bool, so DuplicateRegion and UnknowError both come back as
			// false.
			return AccountDataProvider.Instance().CreateUpdateDeleteShippingAddress(shippingAddress, DataProviderAction.Delete) == ShippingAddressActionStatus.Success;
		}

		public static bool HaveShippindAddress(int userId)
		{
			return AccountDataProvider.Instance().HaveShippingAddress(userId);
		}

		public static IList<ShippingAddressInfo> GetShippingAddress(int userId)
		{
			return AccountDataProvider.Instance().GetShippingAddress(userId);
		}

		public static RegionsInfo GetRegionByShipping(int shippingId)
		{
			return AccountDataProvider.Instance().GetRegionByShipping(shippingId);
		}
		public static ShippingAddressInfo GetUserShippingAddress(int shippingId)
		{
			return AccountDataProvider.Instance().GetUserShippingAddress(shippingId);
		}

		public static bool ShippingAddressRegionExitis(int userId, int regionId)
		{
			return false;
		}

		public static IList<PaymentModeInfo> GetPayments()
		{
			return SalesDataProvider.Instance().GetPaymentModes();
		}

		public static PaymentModeActionStatus CreatePaymentMode(PaymentModeInfo paymentMode)
		{
			if (paymentMode == null)
			{
				return PaymentModeActionStatus.UnknowError;
			}
			PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
			IList<PaymentModeInfo> paymentModes = null;
			Lanvoza.SystemServices.User currentuser = HiContext.Current.User;
			paymentModes = GetPaymentModes();
			// Caps each member at SiteSettings.MemberPaymentModeQuantity: with a limit of 3 and 3
			// modes already stored, the count check hits and PaymentQuantityLimit is returned
			// before anything is encrypted or written.
			if (paymentModes.Count >= Lanvoza.SystemServices.HiContext.Current.SiteSettings.MemberPaymentModeQuantity)
			{
				return PaymentModeActionStatus.PaymentQuantityLimit;
			}
			else
			{
				paymentModes.Clear();
			}
			// Encryption mutates the caller's object, so after this call paymentMode holds
			// ciphertext rather than the values passed in.
			EncryptPaymentMode(paymentMode);
			status = AccountDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Create);
			
			return status;
		}

		public static PaymentModeActionStatus UpdatePaymentMode(PaymentModeInfo paymentMode)
		{
			if (paymentMode == null)
			{
				return PaymentModeActionStatus.UnknowError;
			}
			PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
			Lanvoza.SystemServices.User currentuser = HiContext.Current.User;
			// The four secret fields must hold plain text on entry, as returned by GetPaymentMode;
			// objects from GetPaymentModes are not decrypted and would be encrypted a second time
			// here.
			EncryptPaymentMode(paymentMode);
			status = AccountDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Update);
			
			return status;
		}

		public static bool DeletePaymentMode(int modeId)
		{
			PaymentModeActionStatus status = PaymentModeActionStatus.UnknowError;
			// Loads the mode through GetPaymentMode, which scopes the lookup to the current user
			// and decrypts it, then hands that object to the delete; the result is true only when
			// the provider reports Success.
			PaymentModeInfo paymentMode = GetPaymentMode(modeId);
			Lanvoza.SystemServices.User currentuser = HiContext.Current.User;
			status = AccountDataProvider.Instance().CreateUpdateDeletePaymentMode(paymentMode, DataProviderAction.Delete);
			
			return status == PaymentModeActionStatus.Success;
		}

		public static IList<PaymentModeInfo> GetPaymentModes()
		{
			// Returns the current user's modes as stored, without running DecryptPaymentMode on
			// them.
			return AccountDataProvider.Instance().GetPaymentModes(Lanvoza.SystemServices.HiContext.Current.User.UserId);
		}

		public static PaymentModeInfo GetPaymentMode(int modeId)
		{
			// The lookup pairs modeId with the current user's id, and the secret fields are
			// decrypted in place before the object is returned; a null result passes through.
			PaymentModeInfo paymentMode = AccountDataProvider.Instance().GetPaymentMode(modeId, HiContext.Current.User.UserId);
			DecryptPaymentMode(paymentMode);
			return paymentMode;
		}

		/// <summary>
		/// Rewrites SecretKey, SecondKey, Password and Partner in place with
		/// Cryptographer.EncryptSymmetric; null or empty fields are left as they are, and a null
		/// paymentMode is a no-op. The field list must match DecryptPaymentMode so that every value
		/// written encrypted is read back decrypted.
		/// </summary>
		internal static void EncryptPaymentMode(PaymentModeInfo paymentMode)
		{
			if (paymentMode == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(paymentMode.SecretKey))
			{
				paymentMode.SecretKey = Lanvoza.SystemServices.Cryptographer.EncryptSymmetric(paymentMode.SecretKey);
			}

			if (!string.IsNullOrEmpty(paymentMode.SecondKey))
			{
				paymentMode.SecondKey = Lanvoza.SystemServices.Cryptographer.EncryptSymmetric(paymentMode.SecondKey);
			}

			if (!string.IsNullOrEmpty(paymentMode.Password))
			{
				paymentMode.Password = Lanvoza.SystemServices.Cryptographer.EncryptSymmetric(paymentMode.Password);
			}

			if (!string.IsNullOrEmpty(paymentMode.Partner))
			{
				paymentMode.Partner = Lanvoza.SystemServices.Cryptographer.EncryptSymmetric(paymentMode.Partner);
			}
			
		}

		/// <summary>
		/// Reverses EncryptPaymentMode field by field in place and skips null or empty values; it
		/// should run exactly once per object read from storage, since its input is expected to be
		/// ciphertext.
		/// </summary>
		internal static void DecryptPaymentMode(PaymentModeInfo paymentMode)
		{
			if (paymentMode == null)
			{
				return;
			}

			if (!string.IsNullOrEmpty(paymentMode.SecretKey))
			{
				paymentMode.SecretKey = Lanvoza.SystemServices.Cryptographer.DecryptSymmetric(paymentMode.SecretKey);
			}

			if (!string.IsNullOrEmpty(paymentMode.SecondKey))
			{
				paymentMode.SecondKey = Lanvoza.SystemServices.Cryptographer.DecryptSymmetric(paymentMode.SecondKey);
			}

			if (!string.IsNullOrEmpty(paymentMode.Password))
			{
				paymentMode.Password = Lanvoza.SystemServices.Cryptographer.DecryptSymmetric(paymentMode.Password);
			}

			if (!string.IsNullOrEmpty(paymentMode.Partner))
			{
				paymentMode.Partner = Lanvoza.SystemServices.Cryptographer.DecryptSymmetric(paymentMode.Partner);
			}
		}

		public static DataTable GetUserOrder(int userId, OrdersQuery query, out int totalUserOrders)
		{
			// The total count comes back through totalUserOrders alongside the DataTable.
			return AccountDataProvider.Instance().GetUserOrder(userId, query, out totalUserOrders);
		}

		public static decimal GetUserOrderTotalAmount(int userId)
		{
			return AccountDataProvider.Instance().GetUserOrderTotalAmount(userId);
		}

		public static int GetUserOrderCount(int userId)
		{
			return AccountDataProvider.Instance().GetUserOrderCount(userId);
		}

		public static bool CancelOrder(string orderId, int userId, string userName, string statusMessage)
		{
			// This is the gate used by every order action: the stored status code is parsed by
			// name or number into OrderStatus, and Enum.Parse throws ArgumentException for a code
			// that matches no member. The && short-circuits, so UserOptionOrder runs only when
			// BUYER_CLOSE is allowed; the new status comes from ActionToStatusMapper, and no
			// transaction is passed.
			string statusCode = Order.GetCurrentOrderStatu(orderId);

			return StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_CLOSE) && AccountDataProvider.Instance().UserOptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_CLOSE), statusMessage, OrderActions.BUYER_CLOSE, userId, userName, null);
		}

		public static bool SendGoods(string orderId, int userId, string userName)
		{
			// Uses the seller rule set rather than the buyer one, with an empty status message.
			string statusCode = Order.GetCurrentOrderStatu(orderId);
			return StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.SELLER_SEND_GOODS) && AccountDataProvider.Instance().UserOptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.SELLER_SEND_GOODS), string.Empty, OrderActions.SELLER_SEND_GOODS, userId, userName, null);
		}

		public static bool ConfirmGoods(string orderId, int userId, string userName)
		{
			string statusCode = Order.GetCurrentOrderStatu(orderId);
			// Buyer-side gate for BUYER_CONFIRM_GOODS; the result is false either when the status
			// forbids it or when the write reports failure.
			return StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_CONFIRM_GOODS) && AccountDataProvider.Instance().UserOptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_CONFIRM_GOODS), string.Empty, OrderActions.BUYER_CONFIRM_GOODS, userId, userName, null);
		}

		public static bool RequestRefundOrders(RefundOrderInfo refundOrder)
		{
			bool result = false;
			// refundOrder must be non-null, because its OrderId is read before any check.
			string statusCode = Order.GetCurrentOrderStatu(refundOrder.OrderId);
			// When the current status forbids BUYER_APPLY_REFUND, no connection is opened and
			// false is returned.
			if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_APPLY_REFUND))
			{
				HiConfiguration config = HiConfiguration.GetConfig();
				// The connection comes from the provider registered under the DataHelperProvider
				// key in HiConfiguration.
				Provider defaultProvider = (Provider)config.Providers["DataHelperProvider"];
				using (System.Data.Common.DbConnection myConnection = DataHelperProvider.Instance(defaultProvider).Database.CreateConnection())
				{
					Lanvoza.SystemServices.User currentuser = HiContext.Current.User;
					myConnection.Open();
					// The status change, refund header and refund items share this transaction, so
					// a failure at any step leaves none of them committed.
					System.Data.Common.DbTransaction myTrans = myConnection.BeginTransaction();
					try
					{
						// The acting user comes from HiContext rather than from refundOrder, and
						// Remark becomes the status message.
						bool resultIsOk = AccountDataProvider.Instance().UserOptionOrder(refundOrder.OrderId, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_APPLY_REFUND), refundOrder.Remark, OrderActions.BUYER_APPLY_REFUND, currentuser.UserId, currentuser.Username, myTrans);
						if (!resultIsOk)
						{
							myTrans.Rollback();
							return false;
						}
						resultIsOk = AccountDataProvider.Instance().RequestRefundOrders(refundOrder, myTrans);
						if (!resultIsOk)
						{
							myTrans.Rollback();
							return false;
						}

						// Item rows are written only when IsOrderRefund is false; when it is true,
						// RefundOrderItems is not used.
						if (!refundOrder.IsOrderRefund)
						{
							resultIsOk = AccountDataProvider.Instance().RequestRefundOrderItems(refundOrder.RefundOrderItems, myTrans);
							if (!resultIsOk)
							{
								myTrans.Rollback();
								return false;
							}
						}

						myTrans.Commit();
						result = true;

					}
					catch
					{
						// Rolls back, closes and rethrows, so the caller sees the original
						// exception and no partial refund remains; the using block still disposes
						// the connection.
						myTrans.Rollback();
						myConnection.Close();
						throw;
					}

				}


			}
			else
			{
				result = false;
			}
			return result;
		}

		public static bool CanelRefundOrders(string orderId)
		{
			bool result = false;
			string statusCode = Order.GetCurrentOrderStatu(orderId);
			// The gate is BUYER_CANCEL_REFUND; when it is not allowed, false is returned without
			// opening a connection.
			if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_CANCEL_REFUND))
			{
				HiConfiguration config = HiConfiguration.GetConfig();
				Provider defaultProvider = (Provider)config.Providers["DataHelperProvider"];
				using (System.Data.Common.DbConnection myConnection = DataHelperProvider.Instance(defaultProvider).Database.CreateConnection())
				{
					Lanvoza.SystemServices.User currentuser = HiContext.Current.User;
					myConnection.Open();
					System.Data.Common.DbTransaction myTrans = myConnection.BeginTransaction();
					try
					{
						OrderStatus activeStatus = ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_CANCEL_REFUND);
						// When the mapped target is Before_Refund, the status to restore is
						// derived from the order's history: rows are walked in the order returned,
						// and activeStatus keeps the last code seen before the first BUYER_REFUND
						// row. With codes A, B, BUYER_REFUND, C it becomes B; with no BUYER_REFUND
						// row it is the last row's code; with a null or empty table it stays
						// Before_Refund.
						if (activeStatus == OrderStatus.Before_Refund)
						{
							DataTable dt = Order.GetOrderStatusChanges(orderId);
							if (dt != null)
							{
								for (int i = 0; i < dt.Rows.Count; i++)
								{
									if ((OrderStatus)Enum.Parse(typeof(OrderStatus), dt.Rows[i]["StatusCode"].ToString()) == OrderStatus.BUYER_REFUND)
									{
										break;
									}
									activeStatus = (OrderStatus)Enum.Parse(typeof(OrderStatus), dt.Rows[i]["StatusCode"].ToString());

								}
							}
						}
						// Writes the derived status, then deletes the refund record in the same
						// transaction, so either one failing rolls back both.
						bool resultIsOk = AccountDataProvider.Instance().UserOptionOrder(orderId, activeStatus, string.Empty, OrderActions.BUYER_CANCEL_REFUND, currentuser.UserId, currentuser.Username, myTrans);
						if (!resultIsOk)
						{
							myTrans.Rollback();
							return false;
						}
						resultIsOk = AccountDataProvider.Instance().DeleteRefundOrder(orderId, myTrans);
						if (!resultIsOk)
						{
							myTrans.Rollback();
							return false;
						}

						myTrans.Commit();
						result = true;

					}
					catch
					{
						// Exceptions roll back, close and rethrow, as in RequestRefundOrders.
						myTrans.Rollback();
						myConnection.Close();
						throw;
					}

				}


			}
			else
			{
				result = false;
			}
			return result;
		}

		public static bool PayForOrder(OrderInfo order)
		{
			string statusCode = Order.GetCurrentOrderStatu(order.OrderId);
			// Payment is recorded only when the status allows BUYER_PAY and the provider's
			// PayForOrder succeeds; otherwise the result is false and no mail is sent.
			if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_PAY) && AccountDataProvider.Instance().PayForOrder(order))
			{
				// Mail is queued only when an admin address is configured; the result is true
				// whether or not a message was queued.
				if (!string.IsNullOrEmpty(Lanvoza.SystemServices.HiContext.Current.SiteSettings.AdminEmailAddress))
				{
					MailMessage message = BizEmails.OrderPay("OrderPay", order);
					Emails.EnqueuEmail(message);
				}
				return true;
			}
			return false;
		}

		public static bool PayForOrder(string orderId, int userId, string userName)
		{
			bool result = false;
			string statusCode = Order.GetCurrentOrderStatu(orderId);
			// Records payment through UserOptionOrder with the mapped BUYER_PAY status instead of
			// the provider's PayForOrder.
			if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_PAY))
			{
				result = AccountDataProvider.Instance().UserOptionOrder(orderId, ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_PAY), string.Empty, OrderActions.BUYER_PAY, userId, userName, null);
				if (result)
				{
					// Only the id is known here, so the full order is reloaded to build the
					// OrderPay mail.
					OrderInfo orderInfo = OrderDataProvider.Instance().GetOrderInfo(orderId);
					if (!string.IsNullOrEmpty(Lanvoza.SystemServices.HiContext.Current.SiteSettings.AdminEmailAddress))
					{
						MailMessage message = BizEmails.OrderPay("OrderPay", orderInfo);
						Emails.EnqueuEmail(message);
					}
				}
			}
			return result;
		}

		public static bool MondifyAddress(string orderId, string shippingRegion, decimal adjustedFreight, ShippingAddressInfo address)
		{
			string statusCode = Order.GetCurrentOrderStatu(orderId);
			// The status gate for BUYER_MOD_ADDRESS runs before the address, region text and
			// adjusted freight are written.
			return StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_MOD_ADDRESS) && AccountDataProvider.Instance().MondifyAddress(orderId, shippingRegion, adjustedFreight, address);
		}

		public static bool UpdateOrderShippingMode(OrderInfo order)
		{
			// A null order returns false before the status lookup, which would otherwise
			// dereference it.
			if (order == null)
			{
				return false;
			}
			string statusCode = Order.GetCurrentOrderStatu(order.OrderId);
			return StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_MOD_EXPRESS) && AccountDataProvider.Instance().UpdateOrderShippingMode(order);
		}

		public static bool UpdateOrderPayment(OrderInfo order)
		{
			if (order == null)
			{
				return false;
			}
			string statusCode = Order.GetCurrentOrderStatu(order.OrderId);
			// Payment changes are allowed only in statuses that permit BUYER_MOD_PAYMENT.
			return StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statusCode), OrderActions.BUYER_MOD_PAYMENT) && AccountDataProvider.Instance().UpdateOrderPayment(order);
		}

		public static DataTable GetUserCoupons(int uId)
		{
			return AccountDataProvider.Instance().GetUserCoupons(uId);
		}

		public static bool IsExitCouponClaimCode(string claimCode)
		{
			return AccountDataProvider.Instance().IsExitCouponClaimCode(claimCode);
		}

		public static int InsertClaimCodeToUser(string claimCode, int userId)
		{
			return AccountDataProvider.Instance().InsertClaimCodeToUser(claimCode, userId);
		}

		public static DataSet GetUserPoints(UserPointsQuery query, out int total)
		{
			return AccountDataProvider.Instance().GetUserPoints(query, out total);
		}

		public static int GetUserPoint()
		{
			// Always reads the current user's points, since there is no userId parameter.
			return AccountDataProvider.Instance().GetUserPoint(HiContext.Current.User.UserId);
		}

		public static int GetUserProductReviewsCount()
		{
			return AccountDataProvider.Instance().GetUserProductReviewsCount();
		}

		public static DataSet GetUserProductReviewsAndReplys(UserProductReviewsAndReplysQuery query, out int total)
		{
			return AccountDataProvider.Instance().GetUserProductReviewsAndReplys(query, out total);
		}

		public static IList<GroupPurchaseRecordsInfo> GetGroupPurchaseProduct(GroupPurchaseStatus status)
		{
			return AccountDataProvider.Instance().GetGroupPurchaseProductLists(status, HiContext.Current.User.UserId);
		}

		public static bool CreateGroupPurchaseOrder(OrderInfo orderInfo)
		{
			string orderId = string.Empty;
			bool result = false;
			HiConfiguration config = HiConfiguration.GetConfig();
			Provider defaultProvider = (Provider)config.Providers["DataHelperProvider"];
			// Line item insertion, group purchase record removal and the switch to WAIT_BUYER_PAY
			// run in this one transaction.
			using (System.Data.Common.DbConnection myConnection = DataHelperProvider.Instance(defaultProvider).Database.CreateConnection())
			{
				myConnection.Open();
				System.Data.Common.DbTransaction myTrans = myConnection.BeginTransaction();
				try
				{
					if (string.IsNullOrEmpty(orderId))
					{
						myTrans.Rollback();
						result = false;
						return false;
					}
					else
					{
						// Both writes are skipped when LineItems is null or empty, yet the status
						// change still runs.
						if (orderInfo.LineItems != null && orderInfo.LineItems.Count > 0)
						{
							OrderDataProvider.Instance().AddLineItemToOrder(orderId, orderInfo.LineItems, myTrans);
						}
						if (orderInfo.LineItems != null && orderInfo.LineItems.Count > 0)
						{
							AccountDataProvider.Instance().DeleteGroupPurchaseRecords(orderInfo.LineItems, HiContext.Current.User.UserId, myTrans);
						}
						// Commits only when the status change reports success; otherwise result
						// stays false.
						if (OrderDataProvider.Instance().ChangeOrderStatus(orderId, OrderStatus.WAIT_BUYER_PAY, myTrans))
						{
							myTrans.Commit();
							result = true;
						}
					}
				}
				catch
				{
					// Failures roll back, close and rethrow.
					myTrans.Rollback();
					myConnection.Close();
					throw;
				}
			}
			return result;
		}

		public static bool DeleteGroupPurchaseRecords(OrderInfo orderInfo)
		{
			// Returns true when the provider reports a count above zero for the current user; no
			// transaction is used.
			return AccountDataProvider.Instance().DeleteGroupPurchaseRecords(orderInfo.LineItems, HiContext.Current.User.UserId, null) > 0;
		}

		public static IList<GroupPurchaseRecordsInfo> GetGroupPurchaseRecords(int productId)
		{
			return AccountDataProvider.Instance().GetGroupPurchaseRecords(productId);
		}

		public static GroupPurchaseRecordsInfo GetGroupPurchaseRecord(int productId, int userId)
		{
			return AccountDataProvider.Instance().GetGroupPurchaseRecord(productId, userId);
		}

		public static bool GroupPurchaseDestined(GroupPurchaseDestinedInfo groupPurchaseDetined)
		{
			return AccountDataProvider.Instance().GroupPurchaseDestined(groupPurchaseDetined);
		}

		public static bool AddBalanceDetail(BalanceDetailsInfo balanceDetails)
		{
			return AccountDataProvider.Instance().AddBalanceDetail(balanceDetails);
		}

		public static AccountSummaryInfo GetAccountSummary(int userid)
		{
			return MemberDataProvider.Instance().GetAccountSummary(userid);
		}

		public static RecordTable GetBalanceDetails(BalanceDetailsQuery query)
		{
			return MemberDataProvider.Instance().GetBalanceDetails(HiContext.Current.User.UserId, query);
		}

		public static RecordTable GetBalanceDrawRequests(BalanceDrawRequestQuery query, int userId)
		{
			// Unlike the neighbouring balance queries, this one takes the user id from the caller
			// rather than from HiContext.
			return MemberDataProvider.Instance().GetBalanceDrawRequests(userId, query);
		}

		public static RecordTable GetBalanceFreezeDetails(BalanceFreezeDetailsQuery query)
		{
			return MemberDataProvider.Instance().GetBalanceFreezeDetails(HiContext.Current.User.UserId, query);
		}

		public static bool BalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest)
		{
			return AccountDataProvider.Instance().BalanceDrawRequest(balanceDrawRequest);
		}

		public static long AddInpourBalance(InpourRequestInfo inpourRequest)
		{
			return AccountDataProvider.Instance().AddInpourBlance(inpourRequest);
		}

		public static bool DeleteInpourBalance(long inpourId)
		{
			return AccountDataProvider.Instance().DeleteInpourBlance(inpourId);
		}

		public static InpourRequestInfo GetInpouRequest(long inpourId)
		{
			return AccountDataProvider.Instance().GetInpouRequest(inpourId);
		}

		public static RecordTable GetOrderCardItem(Pagination pagin)
		{
			return AccountDataProvider.Instance().GetOrderCardItem(HiContext.Current.User.UserId, pagin);
		}

		public static IList<TakeCardRecordInfo> GetCardRecords(long itemId)
		{
			// Card data is decrypted in place on each record before returning; cardList must not
			// be null, since foreach over null throws NullReferenceException.
			IList<TakeCardRecordInfo> cardList = AccountDataProvider.Instance().GetCardRecord(itemId);
			foreach (TakeCardRecordInfo card in cardList)
			{
				Order.DecryptCard(card);
			}
			return cardList;
		}

		public static IList<TakeCardRecordInfo> GetCardRecordByOrderId(string orderId)
		{
			// Uses the same in-place decryption as GetCardRecords, keyed by order id instead of
			// item id.
			IList<TakeCardRecordInfo> cardList = AccountDataProvider.Instance().GetCardRecordByOrderId(orderId);
			foreach (TakeCardRecordInfo card in cardList)
			{
				Order.DecryptCard(card);
			}
			return cardList;
		}
	}
}
