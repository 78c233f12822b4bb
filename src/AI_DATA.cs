using System;

[Serializable]
public enum AI_DATA{
		/// <summary>
		/// Unity stores enum fields by number, so renumbering changes what saved scenes and assets
		/// refer to.
		/// </summary>
		PISTOL_01,					// 피스톨
		PISTOL_02,					// 피스톨
		PISTOL_03,					// 피스톨
		PISTOL_04,					// 피스톨
		PISTOL_05,					// 피스톨

		/// <summary>
		/// Each weapon family starts at a multiple of 5, so its five tiers fill 0 to 24.
		/// </summary>
		ASSAULT_01 = 5,					// 어썰트
		ASSAULT_02,					// 어썰트
		ASSAULT_03,					// 어썰트
		ASSAULT_04,					// 어썰트
		ASSAULT_05,					// 어썰트
		
		SNIPER_01 = 10,					// 저격
		SNIPER_02 ,					// 저격
		SNIPER_03 ,					// 저격
		SNIPER_04 ,					// 저격
		SNIPER_05 ,					// 저격

		SHOTGUN_01 = 15,					// 샷건
		SHOTGUN_02,					// 샷건
		SHOTGUN_03,					// 샷건
		SHOTGUN_04,					// 샷건
		SHOTGUN_05,					// 샷건

		GRENADE_01 = 20,					// 수류탄
		GRENADE_02,					// 수류탄
		GRENADE_03,					// 수류탄
		GRENADE_04,					// 수류탄
		GRENADE_05,					// 수류탄

		/// <summary>
		/// Each kind from here starts a new hundred, e.g. MOTOR_RIDER_02 is 201.
		/// </summary>
		MOTORCYCLE_01 = 100,					// 오토바이
		MOTORCYCLE_02	,				// 오토바이

		MOTOR_RIDER_01 =200,					// 오토바이_라이더
		MOTOR_RIDER_02,				// 오토바이_라이더

		MOTOR_GUNNER_01 =300,					// 오토바이_거너
		MOTOR_GUNNER_02,				// 오토바이_거너

		KIDNAPPER_01 =400,					// 납치범
		KIDNAPPER_02,					// 인질이없는 납치범
		
		/// <summary>
		/// SHIELD_04 is 501; values follow position, not the digit in the name.
		/// </summary>
		SHIELD_02 =500,					// 방폐차량
		SHIELD_04,					// 방폐차량

		ANIMAL_01 = 600,				// 동물
		ANIMAL_02,					// 동물
		ANIMAL_03,					// 동물
		ANIMAL_04,					// 동물
		ANIMAL_05,					// 동물
		ANIMAL_06,					// 동물
		ANIMAL_07,					// 동물
		ANIMAL_08,					// 동물
		
		HOSTAGE_01 = 700,					// 인질
		HOSTAGE_KIDNAPPED_01,		// 납치당한 사람행동
		
		VIP_01 = 800,						// VIP
		VIP_02,						// VIP
		
		CIVILIAN_01 = 900,					// 민간인
		CIVILIAN_02,				// 민간인

		HELICOPTER_01 = 1000,					// 헬리콥터 적
		HELICOPTER_02,				// 헬리콥터 적
		
		HELICOPTER_BOSS_01 = 1100,					// 헬리콥터 보스
		HELICOPTER_BOSS_02,				// 헬리콥터 보스
				
		BOSS_TERMINATOR_01 = 1200,				// 사이보그 보스 장총
		BOSS_TERMINATOR_02,				// 사이보그 보스 권총
		
		BOSS_GHOSTRIDER_01 = 1300,				// 사이보그 보스 장총
		BOSS_GHOSTRIDER_02,				// 사이보그 보스 권총
		
		BOSS_IRONMAN_01 = 1400,				// 아이언맨 보스 장총
		BOSS_IRONMAN_02	,			// 아이언맨 보스 권총
		
		QUADCOPTER_01 = 1500,					// 쿼드콥터 			
		QUADCOPTER_02,				// 쿼드콥터 			
		/// <summary>
		/// Pinned at 1502, directly after QUADCOPTER_02 at 1501.
		/// </summary>
		QUADCOPTER_MULTI_01 = 1502,				// 쿼드콥터 멀티		

		TOWER_GUN_01 = 1600,				// 고정포대
		TOWER_GUN_02,				// 고정포대
		
		/// <summary>
		/// Cannons share the 1600 block with tower guns: 1602 and 1603.
		/// </summary>
		TOWER_CANNON_01 = 1602,				// 캐논
		TOWER_CANNON_02,			// 캐논
		
		MOLE_SHOTGUN_01 = 1700,				// 몰 샷건		
		MOLE_ASSAULT_01	,				// 몰 어썰트 
}
