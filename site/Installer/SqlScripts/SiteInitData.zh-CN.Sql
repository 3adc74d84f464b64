-- Rows a new shop needs: default ranks, e-mail templates, regions, shipping areas, the shop's shipper.
INSERT INTO [Lanvoza_UserRanks] ([Name], [Description], [IsAgentRank], [IsMemberCreated], [IsDefault], [Point], [DiscountRate], [PriceType], [PriceOperations], [PriceValue]) VALUES ('普通会员', '新注册会员的默认等级', 0, 0, 1, 0, 10, 'SalePrice', '*', 1)
GO
INSERT INTO [Lanvoza_UserRanks] ([Name], [Description], [IsAgentRank], [IsMemberCreated], [IsDefault], [Point], [DiscountRate], [PriceType], [PriceOperations], [PriceValue]) VALUES ('普通代理商', '新代理商的默认等级', 1, 0, 1, 0, 10, 'SalePrice', '*', 1)
GO
INSERT INTO [Lanvoza_EmailTemplet] ([EmailType], [EmailDescription], [EmailSubject], [EmailBody], [EmailPriority], [IsBodyHtml]) VALUES ('OrderPay', '订单付款通知', '$SiteName$：订单 $OrderId$ 已付款', '<p>尊敬的 $UserName$：</p><p>您在 $SiteName$ 的订单 $OrderId$ 已于 $Date$ 付款，金额 $Amount$。</p>', 2, 1)
GO
INSERT INTO [Lanvoza_EmailTemplet] ([EmailType], [EmailDescription], [EmailSubject], [EmailBody], [EmailPriority], [IsBodyHtml]) VALUES ('OrderSendGoods', '订单发货通知', '$SiteName$：订单 $OrderId$ 已发货', '<p>尊敬的 $UserName$：</p><p>您在 $SiteName$ 的订单 $OrderId$ 已发货，发货单号 $ShipOrderNumber$。</p>', 2, 1)
GO
INSERT INTO [Lanvoza_EmailTemplet] ([EmailType], [EmailDescription], [EmailSubject], [EmailBody], [EmailPriority], [IsBodyHtml]) VALUES ('ProductNotify', '到货通知', '$SiteName$：$ProductName$ 已到货', '<p>您关注的商品 <a href="$ProductUrl$">$ProductName$</a> 已到货。</p><p>$Description$</p>', 2, 1)
GO
INSERT INTO [Lanvoza_EmailTemplet] ([EmailType], [EmailDescription], [EmailSubject], [EmailBody], [EmailPriority], [IsBodyHtml]) VALUES ('SendCoupon', '发送优惠券', '$SiteName$ 送您优惠券：$CouponName$', '<p>优惠券：$CouponName$</p><p>优惠券号码：$CouponCode$</p><p>满 $Amount$ 可减 $Discount$，有效期至 $CouponTime$，可使用 $Times$ 次。</p>', 2, 1)
GO
INSERT INTO [Lanvoza_Regions] ([RegionId], [RegionName], [ParentId], [Depth], [Path], [DisplaySequence], [AreaId]) VALUES (1, '北京', NULL, 1, '0,', 1, 1), (2, '上海', NULL, 1, '0,', 2, 2), (3, '天津', NULL, 1, '0,', 3, 1), (4, '重庆', NULL, 1, '0,', 4, 5), (5, '广东', NULL, 1, '0,', 5, 4), (6, '浙江', NULL, 1, '0,', 6, 2), (7, '江苏', NULL, 1, '0,', 7, 2), (8, '四川', NULL, 1, '0,', 8, 5)
GO
INSERT INTO [Lanvoza_Regions] ([RegionId], [RegionName], [ParentId], [Depth], [Path], [DisplaySequence], [AreaId]) VALUES (101, '东城区', 1, 2, '0,1,', 1, 1), (102, '西城区', 1, 2, '0,1,', 2, 1), (201, '黄浦区', 2, 2, '0,2,', 1, 2), (202, '浦东新区', 2, 2, '0,2,', 2, 2), (501, '广州', 5, 2, '0,5,', 1, 4), (502, '深圳', 5, 2, '0,5,', 2, 4), (601, '杭州', 6, 2, '0,6,', 1, 2), (701, '南京', 7, 2, '0,7,', 1, 2), (801, '成都', 8, 2, '0,8,', 1, 5)
GO
INSERT INTO [Lanvoza_ShippingAreas] ([AreaId], [Name]) VALUES (1, '华北'), (2, '华东'), (3, '东北'), (4, '华南'), (5, '西南'), (6, '西北'), (7, '华中')
GO
INSERT INTO [Lanvoza_Shippers] ([ShipperId], [IsDefault], [ShipperTag], [ShipperName], [RegionId], [Address]) VALUES (1, 1, '', '', 0, '')
GO
INSERT INTO [Lanvoza_ProductImageTypes] ([ImageTypeId], [Name]) VALUES (1, '商品图片')
GO
INSERT INTO [Lanvoza_ProductLists] ([ProductListId], [CategoryId], [ListName]) VALUES (1, NULL, '首页推荐')
GO
INSERT INTO [Lanvoza_ResourceGroups] ([GroupId], [ParentId], [GroupName], [DisplaySequence]) VALUES (1, NULL, '系统', 1)
GO
INSERT INTO [Lanvoza_Operation] ([OperationId], [OperationName]) VALUES (1, '查看'), (2, '添加'), (3, '编辑'), (4, '删除')
GO