using System;

/// <summary>
/// Members have implicit values in declaration order, so inserting or reordering entries changes
/// the number behind every later name.
/// </summary>
[System.Serializable]
public enum Cloud_Data_Column : int
{
	/// <summary>
	/// Column numbers come from declaration order. Inserting a column shifts the index of every
	/// later one.
	/// </summary>
	Time,
	Cash,
	Coin,
	Character,
	Gun,
	Version
}

[System.Serializable]
public enum CommonStringID : int
{
	ConfirmExit,		//종료하시 겠습니까?
	OK,					//OK
	Cancel,				//취소
	FreeCoin_Dialog,	//무료코인 다이얼로그
	FreeCoin_Reward,	//코인 얻기 다이얼로그
	GameReward_Check,	//게임 보상 체크
	GameReward_NotExist,//게임 보상 데이타 없음
	GameReward_Received,//게임 보상 받았음
	GameReward_Get,		//보상 받기
	GameReward_Diamond,	//다이아몬드 보상
	GameReward_Cash,	//캐시 보상
	GameReward_Input	//첫번째 게임 보상 받기
}

[System.Serializable]
public enum DO_KIND : int
{
	Nothing = 0, //아무것도 안함 
	Fire, //사격, 
	FireRocket, //로켓
	FireGrenade, //유탄  
	FireLanuch, //런쳐  
	FireLoad, //미사일
	/// <summary>
	/// Max sits after the last real kind, so it equals the count of kinds (6) and can bound loops
	/// or arrays.
	/// </summary>
	Max
};


//설명창에 뿌릴 스프라이트 
[System.Serializable]
public enum DescriptSprite : int
{
	FLASHBANG
};

[System.Serializable]
public enum DropItem : int
{
	Medic,
	Ammo,
	Grenade,
	Scope,
	SlowMotion,
	Helmet,
	WalkieTalkie,
	Beverages,
	Cash,
	SafeHouse1,
	SafeHouse2,
	SafeHouse3,
	SafeHouse4,
	SafeHouse5,
	SafeHouse6,
	SafeHouse7,
	/// <summary>
	/// Max equals 16, the number of drop items before it, including the seven SafeHouse entries.
	/// </summary>
	Max
}

[Serializable]
public enum EFFECTKIND : int
{
	Wood = 0,
	Metal = 1,
	Concrete = 2,
	Snow = 3,
	Blood = 4,
	Cloth = 5,
	Grass = 6,
	Roof = 7,
	Straw = 8,
	Tree = 9,
	Water = 10,
	/// <summary>
	/// Water2 to Water4 take the implicit values 11, 12 and 13, right before the explicit Leaf =
	/// 14. Adding a member here without renumbering would collide with Leaf.
	/// </summary>
	Water2,				//PixakiWater
	Water3,				//MegaWater
	Water4,				//MegaWater_Cube
	Leaf = 14,
	Dust = 15,
	Bamboo = 16,
	Paper = 17,
	Glass = 18,
	GlassL = 19,
	GlassS = 20,
	Gift = 21,			//선물 상자 
	Desert = 22,		//사막

	Helmet = 23,
	PowerUp = 24,
	Medic = 25,
	Helmet2 = 26,

	Critical = 27,

	/// <summary>
	/// Max follows Critical = 27, so it equals 28 and can size arrays indexed by effect kind.
	/// </summary>
	Max,
}

[Serializable]
public enum Effect_Level : int
{
	/// <summary>
	/// The numbers do not follow quality order. High is 1 and Low is 2, so comparisons like "level
	/// &gt; Normal" do not mean "higher quality".
	/// </summary>
	Normal = 0,
	High = 1,
	Low = 2

}

//---------------------------
[Serializable]
public enum EnemyAI_Type : int
{
	/// <summary>
	/// These are bit flags (1, 2, 4, 8), so several behaviours can be combined with |, for example
	/// LIFT | AWAKE = 9. New members need the next unused power of two.
	/// </summary>
	LIFT = 1,
	MOVING = 2,
	RUNNING_ATTACK = 4,
	AWAKE = 8
}
[Serializable]
public enum EnemyAI_Type_Shield : int
{
	/// <summary>
	/// These are bit flags as well, but AWAKE is 4 here and 8 in EnemyAI_Type, so values from the
	/// two enums cannot be mixed.
	/// </summary>
	LIFT = 1,
	MOVING = 2,
	AWAKE = 4
}

//---------------------------------------

//Anzhi의 경우에(TestRelease용) 자동결제 테스트.
[Serializable]
public enum VELNENO_Union_Channel : int
{
	Anzhi,
	Dev360,
	/// <summary>
	/// Common is set apart at 999, so channels added after Dev360 keep small consecutive numbers
	/// without reaching it.
	/// </summary>
	Common = 999,	//다른 경우는 일단 common 판매.
}

[Serializable]
public enum FactorKind
{
	Alpha,
	Max
}

[Serializable]
public enum GameMode : int
{
	Campaign, //캠페인 모드
	Survival, //서바이벌 모드
	Hostage, //인질구출 모드
	VIP, //호위
	Boss, //헬기 보스 격파
	Hunting, //야숭 
	Assault, //기지 공습
	Snipe, //저격 모드 
	Training,	//훈련모드
	FixTarget,	//고정표적 사격훈련
	BodyTarget,	//근접표적 사격훈련
	Barrel,		//드럼통 사격훈련
	Bottle,		//빈[술]병 사격훈련
	/// <summary>
	/// WIP comes last, so the value of every earlier mode stays the same when it is renamed or
	/// replaced.
	/// </summary>
	WIP,		//진행중인 신규 게임... 참조용.

}

[Serializable]
public enum GameModeText : int
{
	Name = 0,
	Success = 1,
	Fail = 2
}

[Serializable]
public enum GameSetting : int
{
	ControlMode,
	TouchSensitivity,
	SoundVolume,
	EffectLevel,
	TouchShakeLevel,
	MusicVolume,
	RelativeSensitivity,
	RelativeAccuracyLevel,
	Country,
	CloudSave
}

[Serializable]
public enum Game_Control : int
{
	Relative = 0,
	Touch = 1
}

[Serializable]
public enum GunShopLayout : int
{
	CHARACTER = 0,
	NORMAL_WEAPON = 1,
	M32 = 2,
	GRENADE = 3,
	FLASHBANG = 4
}

[Serializable]
public enum GunShopTabType : int
{
	PRIMARYGUN,
	SECONDARYGUN,
	EQUIPMENT,
	CHARACTER
}

[Serializable]
public enum GunUpgradeTabType : int
{
	DAMAGE,
	MAGAZINE,
	MUFFLER,
	RELOAD,
	LOAD,
	SCOPE,
	GRENADE
}

[Serializable]
public enum HandKind : int
{
	Right = 0, Left = 1, TwoHand = 2
}

[Serializable]
public enum HelpTabType : int
{
	CONTROL,
	ITEMS,
	CREDITS
}

[Serializable]
public enum HitType : int
{
	WOOD,		//나무는 관통됨
	PAPER,		//종이는 통과됨
	Max,
};


[Serializable]
public enum HurtKind : int
{
	Gun = 0,
	HeadShot = 1,
	GrenadeBomb = 2,
	OilBomb = 3,
	MGL = 4,

	/// <summary>
	/// Max equals 5, the number of hurt kinds before it.
	/// </summary>
	Max
};


[System.Serializable]
public enum Hut_Action : int
{
	Drunk = 0,
	Gavin = 1
};

[Serializable]
public enum IAPStoreItemIndex : int
{
	REMOVE_AD = 0,
	COIN_PACK1,
	COIN_PACK2,
	COIN_PACK3,
	COIN_PACK4,
	CASH_PACK1,
	CASH_PACK2,
	VIP,
	FREE_AMMO,
	UNLOCK_ALL_STAGES
}

[Serializable]
public enum IAPStoreItemIndex_VELNENO : int
{
	COIN_PACK1,
	COIN_PACK2,
	COIN_PACK3,
	COIN_PACK4,
	CASH_PACK1,
	CASH_PACK2,
	FirstBuy,
	FREE_AMMO
}

[Serializable]
public enum ItemStatus : int
{
	Buy = 0,
	Own = 1,
	Equip = 2,
	Lock = 3
}

[Serializable]
public enum LEVEL_DATA_COL : int
{
	/// <summary>
	/// The table columns are read by index in this order. A new column has to go where the table
	/// layout puts it, not simply at the end.
	/// </summary>
	LEVEL_GAME_MODE,
	LEVEL_IS_DYNAMIC,
	LEVEL_PASS_VALUE1,
	LEVEL_PASS_VALUE2,

	WAVE_TOTAL_COUNT,
	WAVE_MODLE_LIMIT,
	WAVE_WEIGHT_LIMIT,
	WAVE_GENERATE_TIME,
	WAVE_LIMIT_TIME,
	WAVE_FIXPOINT_PERCENT,
	WAVE_OVERLAP_COUNT,
	WAVE_ATTACK_HOSTAGE_WEIGHT,
	WAVE_INTERVAL_TIME,

	NPC_TYPE_COUNT,
	NPC_MODEL,
	NPC_ANIMATOR_IDX,
	NPC_EQUIPMENT1,
	NPC_EQUIPMENT2,
	NPC_PROFILE,
	NPC_POINT_KIND,
	NPC_WAVE_START,
	NPC_ATTACK,
	NPC_HP,
	NPC_COUNT,
	NPC_COUNT_LIMIT,
	NPC_WEIGHT,
	NPC_SCORE,
	NPC_MONEY,

	SWAVE_UNLIMITED,
	SWAVE_GENERATE_TIME,
	SWAVE_OVERLAP_COUNT,
	SWAVE_INTERVAL_TIME,
	SWAVE_COUNT,
	SWAVE_KIND,
	SWAVE_INDEX,
}
[Serializable]
public enum Local : int
{
	en_US = 0,	  //미국
	ja_JP,	  //일본
	zh_CN,	  //중국( 간체 )
	zh_TW,	  //중국( 번체 : 대만 )
	ko_KR	  //대한민국
}

[Serializable]
public enum MODEL : int
{
	character_01_01_01,//보총
	character_01_02_01,//AR15
	character_01_03_01,//MG5
	character_01_04_01,//flythower
	character_01_05_01,//dragunov
	character_02_01_01,//공기소총
	character_02_02_01,//리볼버
	character_02_03_01,//MMR
	character_02_04_01,//MMR_Night
	character_03_01_01,//ball	
	character_03_02_01,//grenade
	character_03_03_01,//AGL
	character_04_01_01,//m24
	character_04_02_01,//m4/gp25
	character_04_03_01,//m4ws, AA-52, M26
	character_05_03_01,//TwoFinger
	character_06_01_01,//nvg (KillDox 봉인 2012.07.12)
	character_06_02_01,//m320
	character_06_03_01,//Grim Reaper
	character_08_01_01,//flash bang
	hostage_01_01_01_vip,//vip 
	hostage_01_01_01,//인질남자 
	hostage_01_02_01,//인질남자 
	hostage_01_03_01,	//인질 여자
	animal_01_01_01_dog,
	animal_02_01_01_deer,
	animal_03_01_01_duck,
	animal_04_01_01_owl,

	animal_05_01_01_condor,

	character_09_01_01,
	character_09_01_02,
	character_09_01_03,
	character_10_01_01,
	character_11_01_01,
	character_11_02_01,

	machine_bmw_01_01_moto,

	machine_bmw_01_02_moto,


	reporter_01_01_01,
	explorer_01_01_01,

	mechine_helicopter_01_01,
	mechine_helicopter_01_02,
	boss_terminator_01_01,
	boss_ghostrider_02_01,
	boss_ironman_01_01,
	
	mechine_quadcopter_01_01,
	machine_guntower_01_01,
	tower_cannon_01_01,

	target_01,
	range_ttarget1_1,
	range_ttarget1_2,
	range_ttarget1_3,
	range_ttarget2_1,
	range_ttarget2_2,
	range_ttarget2_3,
	range_ttarget3_1,
	range_ttarget3_2,
	range_ttarget3_3,

	jar_01,
	jar_02,
	jar_03,
	jar_04,

	/// <summary>
	/// Max is the model count. Any model added must go before it so that counts and array sizes
	/// stay correct.
	/// </summary>
	Max
};

[Serializable]
public enum MissionEventPageMode : int
{
	GameLevelSelectPage = 0,
	GamePage = 1
}

[Serializable]
public enum Mission_Prefix : int
{
	Stage,
	Success,
	Fail,
	Tip,
	Booty
}

[Serializable]
public enum MoneyIconType : int
{
	Cash = 0,
	Coin = 1
}

[Serializable]
public enum MoveDirection : int
{
	Right = 0,
	Left = 1
}

[Serializable]
public enum NPC_TYPE : int
{
	/// <summary>
	/// These are single-bit flags, so one mask can cover several unit types. For example SHORT |
	/// LONG = 5. The highest value, 262144 (bit 18), still fits an int.
	/// </summary>
	SHORT = 1,
	MIDDLE = 2,
	LONG = 4,
	MOTORCYCLE = 8,
	KIDNAPPER = 16,
	SHIELD = 32,
	ANIMAL_LAND = 64,
	ANIMAL_FLY = 128,
	HOSTAGE = 256,
	CIVILIAN = 512,
	GRENADE = 1024,
	HELICOPTER = 2048,
	HELICOPTER_BOSS = 4096,
	BOSS_TERMINATOR = 8192,
	BOSS_GHOSTRIDER = 16384,
	QUADCOPTER = 32768,
	TOWER = 65536,
	MOLE = 131072,
	BOSS_IRONMAN = 262144

}

[Serializable]
public enum OperatorChannel : int
{
	ADCN = 0,	//Official	//FreeMarket
	Adwo,		//Official	//FreeMarket	//그러나 WebService에서 OperatorChannel를 활용하는 경우가 있어서 쓰는 것.
	Amazon,		//Official	//Only Amazon Kindle
	AndroidMarket,//Official	//Market(구.Vending)플러그인의 채널체크. 결과는.Googlemarket 나옴.
	APKxyz,		//UnOfficial//APKxyz
	AppChina,	//UnOffcial	//AppChina
	GetJar,		//UnOfficial//GetJar
	SMart,		//UnOfficial  
	Umeng,		//UnOfficial  
	Samsung,		//Official	//192개국 지원 FreeMarket
	SJ91,		//UnOfficial	//SJ91
	Jifeng,		//Official	//Jifeng1.0 동일한 코드로 패치하여도 동영상 광고가 붙음.
	Anzhi,		//Official	//Anzhi
	Hami,		//Offoicial	//192개국 지원 FreeMarket
	Jifeng2,		//offcial	//Jifeng2.OfferBanner 추가.
	TStore,		//Official  //TStore
	LG,			//Official  //LG
	KT,			//Official  //KT
	SJ91NoBanner,//Unofficial //SJ91 No Banner
	/// <summary>
	/// The explicit 20 starts the VELNENO group. SJ91NoBanner takes 18 implicitly, so no member has
	/// the value 19. The group runs 20 to 28 through VELNENO_Union_CM_One.
	/// </summary>
	VELNENO_CM = 20,	//for Test_FirstEncounter_CM
	VELNENO_MM,	//for Test_FirstEncounter_MM
	VELNENO_CT,	//for Test_FirstEncounter_CT
	VELNENO_CU,	//for Test_FirstEncounter_CU
	VELNENO_Union,	//for Test_FirstEncounter_Union
	VELNENO_Union_CM,	//for Test_FirstEncounter_Union_CM	//Common + ChinaMobile.
	VELNENO_Union_Mix,	//for Test_FirstEncounter_Union_Mix

	VELNENO_Union_CM_BaiDu,
	VELNENO_Union_CM_One,

	/// <summary>
	/// The explicit values from here on (30, 99, 100 to 102) are fixed. Members added earlier in
	/// the list do not shift them.
	/// </summary>
	AppZil = 30,	//AppZil
	
	UnOffical = 99,	//원래 8이 설정되어 있었음. 테스트목적을 구분하기 위해 99로 변경함.

	ASUS = 100,	//구 번호 : 59

	HTC	= 101,	//HTC
	Unalis = 102,	//Unalis

	//Channel만으로 판단하면 될지, Poistion이랑 같이 판단해야되는지 헷갈리긴 하다.
	//070221 - Channel Only로 하기로 한다.
}

[Serializable]
public enum OptionMode : int
{
	MainPage,
	GamePage,
	SmallGamePage1,
	SmallGamePage2,
	SmallGamePage3,
	SmallGamePage4
}

[Serializable]
public enum OptionTabType : int
{
	CONTROL,
	EFFECT,
	PROFILE
}

[Serializable]
public enum PKind : int
{
	Bool = 0, Float = 1
}

//#enum
[Serializable]
public enum PROFILE : int
{
	//pistol
	PISTOL_01, PISTOL_02, PISTOL_03, PISTOL_04, PISTOL_05,

	//assault
	ASSAULT_01, ASSAULT_02, ASSAULT_03, ASSAULT_04, ASSAULT_05,

	//sniper
	SNIPER_01, SNIPER_02, SNIPER_03, SNIPER_04, SNIPER_05,

	//shotgun
	SHOTGUN_01, SHOTGUN_02, SHOTGUN_03, SHOTGUN_04, SHOTGUN_05,

	//grenade
	GRENADE_01, GRENADE_02, GRENADE_03, GRENADE_04, GRENADE_05,

	//motor
	MOTORCYCLE_01, MOTOR_RIDER_01, MOTOR_GUNNER_01,

	//user
	KIDNAPPER_01, HOSTAGE_KIDNAPPED_01, HOSTAGE_01, SHIELD_02, SHIELD_04, VIP_01,

	//animal
	ANIMAL_01, ANIMAL_02, ANIMAL_03, ANIMAL_04, ANIMAL_05, ANIMAL_06, ANIMAL_07, ANIMAL_08,

	//nothing
	CIVILIAN_01, CIVILIAN_02,

	/// <summary>
	/// These entries carry no explicit values, so their indices depend on everything above them in
	/// the list.
	/// </summary>
	HELICOPTER_01, HELICOPTER_02, HELICOPTER_BOSS_01, HELICOPTER_BOSS_02,
	BOSS_TERMINATOR_01, BOSS_TERMINATOR_02, 
	BOSS_GHOSTRIDER_01, BOSS_GHOSTRIDER_02,
	
	QUADCOPTER_01, QUADCOPTER_02, QUADCOPTER_MULTI_01,
	TOWER_GUN_01, TOWER_GUN_02, TOWER_CANNON_01, TOWER_CANNON_02,

	MOLE_SHOTGUN_01, MOLE_ASSAULT_01,

	BOSS_IRONMAN_01, BOSS_IRONMAN_02,

	//it is used to check the profile index

	Max
}

[System.Serializable]
public enum PROFILE_COL : int
{
	/// <summary>
	/// The columns are indexed by position, as in LEVEL_DATA_COL.
	/// </summary>
	UNIT_TYPE,
	AI_TYPE,
	AI_DATA,
	FLASHED_ENABLED,
	FLASHED_TIME_MIN,
	FLASHED_TIME_REDUCTION,
	DAMAGE_REDUCTION,
}

[System.Serializable]
public enum ParamsterID : int
{
	CashBonus,
	Kills,
	Accuracy,
	Bullets,
	Hurt,
	Manslaughter,
	BestScore,
	TotalScore
}

[Serializable]
public enum PropertyType : int
{
	ATTRIBUTE1,
	ATTRIBUTE2,
	ATTRIBUTE3,
	ATTRIBUTE4,
	ATTRIBUTE5,
	ATTRIBUTE6,
	SKILL,
	TEXT
};

[System.Serializable]
public enum RANGE_TARGET_KIND : int
{
	MOVE_TARGET = 0, //이동표적 
	JAR_TARGET, //술병. 이동표적만
	MAX
}


//#enum
[System.Serializable]
public enum Restrict_Action : int
{
	/// <summary>
	/// The value 1 leaves room for flag-style combination with later powers of two.
	/// </summary>
	NO_KNEEL = 1
};

[Serializable]
public enum SH_ItemStatus : int
{
	Lock,
	New,
	Own
}

//-----------------------------

[Serializable]
public enum ShopPropertyType : int
{
	Attribute,
	Text,
	Skill
}

[Serializable]
public enum SoundIdx : int
{
	Button = 0, Back, Error, Buy, BuyArmor, BuyBullet, Button2,

	Max
}

[Serializable]
public enum StarterArea : int
{
	/// <summary>
	/// These are bit flags (1 to 16), so one value can allow several spawn areas. For example
	/// Outside_Right | Center = 17.
	/// </summary>
	Outside_Right = 1,
	Outside_Left = 2,
	Inside_Right = 4,
	Inside_Left = 8,
	Center = 16
}

//#enum
[Serializable]
public enum StoreDataType : int
{
	/// <summary>
	/// The sections are numbered by their position. Reordering them would change the number tied to
	/// each saved section.
	/// </summary>
	DataHeader,
	StageStatus,
	LevleStatus,
	GameSettings,
	PlayerInfo,
	Equipments,
	Achievement,
	Product,
	Rating,
	GunRemind,
	DailyGift,
	FreeGift,
	UserInfoBBS,
	GamePolicy,
	Promotion,
	SafeHouse,
	MissionEvent,
	Teaching,
}

[System.Serializable]
public enum TARGET_DATA_COL : int
{
	/// <summary>
	/// This enum uses its own column order. LEVEL_GAME_MODE is 0 in both enums, but
	/// WAVE_TOTAL_COUNT is 2 here and 4 in LEVEL_DATA_COL.
	/// </summary>
	LEVEL_GAME_MODE,
	LEVEL_KIND,
	WAVE_TOTAL_COUNT,
	WAVE_LIMIT_TIME,
	NPC_TYPE_COUNT,
	NPC_MODEL,
	NPC_HP,
	NPC_SCORE,
	NPC_MONEY,
	NPC_SPEED,
	WAVE_GENERATE_TIME,
	NPC_COUNT

}

//#enum
[Serializable]
public enum TPYE : int
{
	ARMY,
	HOSTAGE,
	CIVILIAN,
	ITEMDROP,
	MACHINE,
	FLY,
	BOSS,
}

[Serializable]
[UnityEngine.HideInInspector]
public enum TeachingStepKind : int
{
	Step0,
	Step1,
	Step2,
	Step3,
	Step4,
	Step5,
	Step6,
	Step7,
	Step8,
	Step9,
	Step10,
	Step11,
	Step12,
	Step13,
	Step14,
	Step15,
	Step16,
	Step17,
	Step18,
	/// <summary>
	/// Max equals 19, one past Step18, and can size per-step arrays or end iteration.
	/// </summary>
	Max,
}


[Serializable]
public enum URL_TYPE : int
{
	Facebook,
	Twitter,
	EMail,
	GunStrike2,
	GunStrike1,
	GunStrikeZombie,
	Sec60,

}

[Serializable]
public enum UpgradePropertyType : int
{
	Attribute,
	Text
}

[Serializable]
public enum pluginType : int
{
	AdMob,
	GoogleIAB,
	FenriRelOfferBanner,
	GCM,

	LGIAP,
	KTIAP,
	TStoreIAP,

	TapJoy,
	TNKOfferWall,
	YijifenOfferWall,
	GoogleGamePlay,
	AmazonIAP,

	VELNENO_CMIAP,
	VELNENO_MMIAP,
	VELNENO_CTIAP,
	VELNENO_CUIAP,
	VELNENO_UnionIAP,

	Parse,	//Post 으로 보내고 반환하기 위한 서버가 필요한 니트웍연결형 plugIn이기때문에 옮김.

	/// <summary>
	/// None comes last, so its value grows by one with each plugin added before it.
	/// </summary>
	None
}
