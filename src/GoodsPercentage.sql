-- Tables of the goods-percentage screen, with the goods and user rights tables it reads.
CREATE TABLE KS2_Commission (
	CommissionID TEXT PRIMARY KEY,
	Manual_ID TEXT,
	InputDate DATETIME,
	EffectiveDate DATETIME,
	ExpiryDate DATETIME,
	Remark TEXT,
	UpdateDate DATETIME,
	Operator TEXT
);
CREATE TABLE KS2_CommissionGoods (
	CommissionID TEXT NOT NULL REFERENCES KS2_Commission (CommissionID),
	Goods_No TEXT NOT NULL,
	CompanyPercentage INTEGER NOT NULL,
	DeliveryPercentage INTEGER NOT NULL,
	PRIMARY KEY (CommissionID, Goods_No)
);
CREATE TABLE Goods (
	Goods_No TEXT PRIMARY KEY,
	Goods_Name TEXT NOT NULL,
	ZhuJiMa TEXT
);
-- One row a toolbar item (a name of ToolbarItems) that a user may use on a screen.
CREATE TABLE AccessRight (
	UserID TEXT NOT NULL,
	RightKey TEXT NOT NULL,
	ToolbarItem TEXT NOT NULL
);
