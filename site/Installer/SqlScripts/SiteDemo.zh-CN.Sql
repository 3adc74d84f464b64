-- Demo data: a product type, a brand, two categories and two products.
INSERT INTO [Lanvoza_ProductTypes] ([TypeId], [TypeName], [Remark]) VALUES (1, '手机', '演示商品类型')
GO
INSERT INTO [Lanvoza_BrandCategories] ([BrandId], [BrandName], [DisplaySequence], [Description]) VALUES (1, '演示品牌', 1, '演示品牌')
GO
INSERT INTO [Lanvoza_ProductTypeBrands] ([ProductTypeId], [BrandId]) VALUES (1, 1)
GO
INSERT INTO [Lanvoza_Categories] ([CategoryId], [Name], [ParentCategoryId], [Depth], [Path], [DisplaySequence], [TypeId], [Description]) VALUES (1, '数码产品', 0, 1, '1', 1, 1, '演示分类'), (2, '手机', 1, 2, '1|2', 1, 1, '演示分类')
GO
INSERT INTO [Lanvoza_Products] ([ProductId], [CategoryId], [TypeId], [BrandId], [ProductName], [SKU], [ShortDescription], [Description], [Unit], [MarketPrice], [SalePrice], [CostPrice], [Stock], [Weight], [AddedDate], [DisplaySequence], [Latest], [Hotsale], [Recommended], [Deleted], [UpSelling], [MinQuantity], [ProductType], [AuctionType], [SpecialOffer]) VALUES (1, 2, 1, 1, '演示手机 A', 'DEMO-A', '演示商品', '<p>演示商品</p>', '台', 1999.00, 1699.00, 1200.00, 100, 200, NOW(), 1, 1, 1, 1, 0, 1, 1, 4, 0, 0), (2, 2, 1, 1, '演示手机 B', 'DEMO-B', '演示商品', '<p>演示商品</p>', '台', 2999.00, 2599.00, 1900.00, 50, 220, NOW(), 2, 1, 0, 1, 0, 1, 1, 4, 0, 0)
GO
INSERT INTO [Lanvoza_SKUs] ([SKU], [ProductId], [Price], [Stock]) VALUES ('DEMO-A', 1, 0, 100), ('DEMO-B', 2, 0, 50)
GO
INSERT INTO [Lanvoza_ProductExtendCategories] ([ProductId], [CategoryId]) VALUES (1, 1), (2, 1)
GO