-- Sample rows standing in for the goods module and the user rights module.
INSERT INTO Goods (Goods_No, Goods_Name, ZhuJiMa) VALUES
	('G001', '男士衬衫', 'NSCS'),
	('G002', '女士长裙', 'NSCQ'),
	('G003', '儿童外套', 'ETWT'),
	('G004', '运动鞋', 'YDX');
INSERT INTO AccessRight (UserID, RightKey, ToolbarItem) VALUES
	('admin', 'KS_GoodsPercentage', 'New'),
	('admin', 'KS_GoodsPercentage', 'Modify'),
	('admin', 'KS_GoodsPercentage', 'Delete'),
	('admin', 'KS_GoodsPercentage', 'Save'),
	('admin', 'KS_GoodsPercentage', 'Cancel'),
	('admin', 'KS_GoodsPercentage', 'Export'),
	('admin', 'KS_GoodsPercentage', 'Print');
