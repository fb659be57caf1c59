/*
 * Supplies mock game data for battle scenes: a lazily created singleton that holds eleven card
 * templates parsed from JSON, a fixed resource status, and a dummy login record built from the
 * current GameModel. Instance runs the constructor to parse the templates and then calls UpDate
 * once. UpDate pushes the cached resource status into GameModel.Current.City and then builds
 * DummyLoginUserInfo from city, card, map and user state. GetCardList builds a 21-card list from
 * the templates by index, and TreeCard builds single cards from constants. The resource status and
 * the card list are each built on first request and then reused.
 */
using System.Collections.Generic;
using System.Linq;
using FennoRo.RPC;
using FennoRo.Models;

public class MockHelper
{
	/// <summary>
	/// Static cache filled by the first GetResourceStatus call, so every MockHelper and every
	/// caller shares one parsed object.
	/// </summary>
	static ResourceStatus resourceStatus;
	/// <summary>
	/// Cache for GetCardList; it stays null until the first call and then holds the same list for
	/// every later call.
	/// </summary>
	List<CardCharacter> cardList;
	/// <summary>
	/// Card templates in a fixed order, indices 0 to 10, as the constructor adds them; GetCardList
	/// picks entries by these indices, so inserting, removing or reordering templates changes which
	/// cards it produces.
	/// </summary>
	public List<CardCharacter> CardCardCharacterList;

	/// <summary>
	/// The only constructor, and it is private, so instances come only from Instance; parsing all
	/// templates here means any malformed JSON string fails the first Instance access.
	/// </summary>
	MockHelper ()
	{
		// Each following Parse call adds one template; the Japanese or romanized comment above
		// each one labels that entry, and the order of the calls sets its index.
		CardCardCharacterList = new List<CardCharacter> ();
	   //アルカ
	   CardCardCharacterList.Add(CardCharacter.Parse(	" {"+
		"			\"unit_id\" : 1003,"+
		"			\"card_id\" : 15653,"+
		"			\"defense\" : 100,"+
		"			\"level\" : 1,"+
		"			\"is_not_card\" : false,"+
		"			\"param\" : [ 8370, 8370, 610, 13070, 3120, 15, 28 ],"+
		"			\"delta_param\" : null,"+
	    "			\"exchange_result_need_space\": 0,"+
		"			\"owner_id\" : null,"+
		"			\"defense_ratio\" : [40, 60, 100, 0, 70, 80],"+
		"			\"rarity_up\" : [null, null, 10, null, 10],"+
		"			\"id\" : 10010,"+
		"			\"num\" : 10,"+
		"			\"created_at\" : \"2012/1/12 12:52:28\","+
		"			\"updated_at\" : \"2012/1/12 12:52:27\","+
		"			\"trained_at\" : \"2012/2/12 12:52:28\","+
		"			\"credited_at\" : \"2012/3/12 13:08:57\","+
		"			\"rebirth\" : false,"+
		"			\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 310,"+
		"				\"param1\": 3,"+
		"				\"param2\": 0"+
		"			},"+
		"			{"+
		"				\"skill_type\" : 250,"+
		"				\"param1\": 0,"+
		"				\"param2\": 200"+
		"			}"+
		"			]"+


		"		}"));
//ノーザ
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 1010,"+
		"		\"card_id\" : 15659,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 2,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [ 80000, 90000, 2, 22, 28, 14, 10, 9, 11],"+
		"		\"delta_param\" :  [null, null, null, null, null, 500, null, null, null],"+
		"		\"exchange_result_need_space\": null,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [3, 1, 0, 0, 4, 0],"+
		"		\"rarity_up\" : [0, 0, 3, 0, 2],"+
		"		\"id\" : 10021,"+
		"		\"num\" : 9999,"+
		"		\"created_at\" : \"2011/10/12 14:54:07\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:07\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"		[{"+
		"			\"skill_type\" : 430,"+
		"			\"param1\" : 10,"+
		"			\"param2\" : 999999"+
		"		},"+
		"		{"+
		"			\"skill_type\" : 1000,"+
		"			\"param1\" : 5,"+
		"			\"param2\" : 1000"+
		"		},"+
		"		{"+
		"			\"skill_type\" : 1010,"+
		"			\"param1\" : 1,"+
		"			\"param2\" : 0"+
		"		}"+
		"		]"+ 

		"	}"));
		//フランク
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 4013,"+
		"		\"card_id\" : 15660,"+
		"		\"defense\" : 90,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [7000, 10000, 10, 29, 50,18,10,10,22],"+
		"		\"delta_param\" : [null, null, null, null, null, null, null, null, null],"+
 	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [1, 2, 1, 1, 0,1],"+
		"		\"rarity_up\" : [1, 0, 2, 1, 0],"+
		"		\"id\" : 10032,"+
		"		\"num\" : 9999,"+
		"		\"created_at\" : \"2012-10-12 14:54:10\","+
		"		\"updated_at\" : \"2012-10-12 14:54:10\","+
		"		\"trained_at\" : \"2012-10-12 14:54:10\","+
		"		\"credited_at\" : \"2012-10-12 14:54:10\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 2090,"+
		"				\"param1\" : 1,"+
		"				\"param2\" : 0"+
		"			}"+
		"		]"+ 

		"	}"));

		//アルジャーノン
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 1008,"+
		"		\"card_id\" : 9,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [26, 5000, 10, 29, 50,18,10,10,22],"+
		"		\"delta_param\" : [null, null, null, null, null, null, null, null, null],"+
	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [3, 1, 2, 2, 1,1],"+
		"		\"rarity_up\" : [1, 1, 1, 1, 1],"+
		"		\"id\" : 10043,"+
		"		\"num\" : 100,"+
		"		\"created_at\" : \"2012-10-12 14:54:10\","+
		"		\"updated_at\" : \"2012-10-12 14:54:10\","+
		"		\"trained_at\" : \"2012-10-12 14:54:10\","+
		"		\"credited_at\" : \"2012-10-12 14:54:10\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 1030,"+
		"				\"param1\" : 10,"+
		"				\"param2\" : 0"+
		"			}"+
		"		]"+ 

		"	}"));

		//ライラ
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 5006,"+
		"		\"card_id\" : 123,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [3000, 4500, 6000, 6999,7999,8000, 29],"+
		"		\"delta_param\" : [0, 0, 0, 50,0,0],"+
	    "       \"exchange_result_need_space\": 1,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2, 2, 2, 2, 4, 21],"+
		"		\"rarity_up\" : [1, 1, 2, 1, 2],"+
		"		\"id\" : 10054,"+
		"		\"num\" : 100,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 350,"+
		"				\"param1\" : 8,"+
		"				\"param2\" : 1000"+
		"			}"+
		"		]"+ 
		"	}"));

		//an
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 1002,"+
		"		\"card_id\" : 3,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [126, 126, 10, 29, 50,18,10,10,22],"+
		"		\"delta_param\" : [25.2, 25.2, 2, 5.8, 10.0,3.6,2,2,4.4],"+
	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [3, 1, 2, 2, 1,1],"+
		"		\"rarity_up\" : [1, 1, 1, 1, 1],"+
		"		\"id\" : 10065,"+
		"		\"num\" : 100,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 10,"+
		"				\"param1\" : 2,"+
		"				\"param2\" : 1000"+
		"			}"+
		"		]"+ 
		"	}"));

		//you
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 4000,"+
		"		\"card_id\" : 88,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [126, 126, 10, 29, 50,18,10,10,22],"+
				"	\"delta_param\" : [25.2, 25.2, 2, 5.8, 10.0,3.6,2,2,4.4],"+
		"		\"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2, 2, 1, 3, 1,1],"+
		"		\"rarity_up\" : [1, 1, 1, 1, 1],"+
		"		\"id\" : 10076,"+
		"		\"num\" : 100,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 2030,"+
		"				\"param1\" : 1,"+
		"				\"param2\" : 10000"+
		"			}"+
		"		]"+ 
		"	}"));

		//forte
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 2016,"+
		"		\"card_id\" : 46,"+
		"		\"defense\" : 50,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [126, 126, 10, 29, 50,18,10,10,22],"+
		"		\"delta_param\" : [25.2, 25.2, 2, 5.8, 10.0,3.6,2,2,4.4],"+
	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2,4,2,1,1,1],"+
		"		\"rarity_up\" : [1, 1, 1, 1, 1],"+
		"		\"id\" : 10097,"+
		"		\"num\" : 10,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 10,"+
		"				\"param1\" : 1,"+
		"				\"param2\" : 99999"+
		"			}"+
		"		]"+ 
		"	}"));

		//しきな
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 6003,"+
		"		\"card_id\" : 127,"+
		"		\"defense\" : 100,"+
		"		\"level\" : 1,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [15114, 15114, 800, 17721,4050,16,0],"+
		"		\"delta_param\" : [15250.0, 800, 17880.400000000001,4050,16,0],"+
	    "       \"exchange_result_need_space\": 1,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2,2,2,2,2,4],"+
		"		\"rarity_up\" : [1,1,3,1,1],"+
		"		\"id\" : 10108,"+
		"		\"num\" : 9999,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 360,"+
		"				\"param1\" : 10,"+
		"				\"param2\" : 99999"+
		"			}"+
		"		]"+ 
		"	}"));


		//gusuto
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 5001,"+
		"		\"card_id\" : 118,"+
		"		\"defense\" : 100,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [1278, 229, 657, 730,511,10,28,1095,22],"+
		"		\"delta_param\" : [255.6, 45.8, 131.4, 146,102.2,2,5.6,219.0,4.4],"+
	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2,2,2,2,4,2],"+
		"		\"rarity_up\" : [1,1,1,2,2],"+
		"		\"id\" : 10119,"+
		"		\"num\" : 90,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/12/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/12/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 10,"+
		"				\"param1\" : 1,"+
		"				\"param2\" : 0"+
		"			}"+
		"		]"+ 
		"	}"));

		//xveron
		CardCardCharacterList.Add(CardCharacter.Parse(" {"+
		"		\"unit_id\" : 5002,"+
		"		\"card_id\" : 119,"+
		"		\"defense\" : 100,"+
		"		\"level\" : 3,"+
		"		\"is_not_card\" : false,"+
		"		\"param\" : [ 462, 133, 165, 165, 297, 10, 23, 363, 22],"+
		"		\"delta_param\" : [ 92.4, 26.6, 33, 33, 59.4, 2, 4.6, 72.6, 4.4],"+
	    "       \"exchange_result_need_space\": 0,"+
		"		\"owner_id\" : null,"+
		"		\"defense_ratio\" : [2,2,2,2,3,2],"+
		"		\"rarity_up\" : [1,1,1,1,1],"+
		"		\"id\" : 10120,"+
		"		\"num\" : 999,"+
		"		\"created_at\" : \"2011/10/12 14:54:10\","+
		"		\"updated_at\" : \"2011/11/12 14:22:41\","+
		"		\"trained_at\" : \"2011/10/12 14:54:10\","+
		"		\"credited_at\" : \"2011/11/12 14:22:41\","+
		"		\"rebirth\" : false,"+
		"		\"skill\":"+
		"			[{"+
		"				\"skill_type\" : 170,"+
		"				\"param1\" : 1,"+
		"				\"param2\" : 0"+
		"			}"+
		"		]"+ 
		"	}"));


	}
	/// <summary>
	/// Holds the single instance that Instance creates; it stays null until the first access.
	/// </summary>
	static MockHelper _instance = null;
	/// <summary>
	/// Creates the helper on first access and returns the same object afterwards.
	/// </summary>
	public static MockHelper Instance {
		get { 
			if (_instance == null) {
				_instance = new MockHelper ();
				// UpDate runs only when the instance is first created; later reads of Instance do
				// not refresh DummyLoginUserInfo, so callers that change GameModel must call
				// UpDate themselves.
				_instance.UpDate ();	
			}
			return _instance;
		}
	}
	/// <summary>
	/// Replaced on every UpDate call; because the setter is public, outside code can also overwrite
	/// it.
	/// </summary>
	public LoginUserInfo DummyLoginUserInfo { get; set; }

	public void UpDate ()
	{
		// ToList copies the battle queue's current items into a new list, so later changes to the
		// queue do not change the list stored in the login info.
		var queueBattles = GameModel.Current.Card.BattleQueue.ToList ();

		// Feeds the cached mock status into the city before the login info is built, so r2 below
		// is read after this update.
		GameModel.Current.City.UpdateResource (GetResourceStatus ());
		var r2 = GameModel.Current.City.ResourceStatus;
		// Sets fame to 10 on the status the city now holds, before that status goes into the login
		// info.
		r2.Fame.Current = 10;
		// Arguments are positional and must follow the LoginUserInfo constructor order; live
		// values come from GameModel.Current, and each collection is copied with ToList, while the
		// session string, user, alliance, numbers and the notification object are fixed.
		DummyLoginUserInfo = new LoginUserInfo (
				                "TSSID",
				                GameModel.Current.Now.ToString (), 
				                GameModel.Current.User.UserPoint, 
		                        r2,
				                new SimpleUser (0, "hoge"),
				                new Alliance (0, "hoge alli"),
				                GameModel.Current.City.Villages.ToList (),
				                GameModel.Current.Card.Cards.ToList (),
				                GameModel.Current.Card.Units.ToList (),
				                GameModel.Current.Card.MaxCardNum,
				                null,
				                true,
				                null,
				                null,
		queueBattles,
				                GameModel.Current.City.FacilityQueue.ToList (),
				                GameModel.Current.Map.TerritoryQueue.ToList (),
				                GameModel.Current.Card.TroopQueue.ToList (),
				                10,
				                11,
				                30,
				                50,
				                new List<double>{ 0, 0, 0, 0, 0, 0 },
                                new TroopEffectRatio(3.0, 0.0, 3.0, 0.0, 0.0, 3.0),
				                null,
				                80,
				                "3",
				                true,
		                        GameModel.Current.User.ChargeStatus,
		                        GameModel.Current.User.UpDeckCostStatus,
				                new NewInfoNotification(
       				                true,
						            true,
						            true,
						            34,
					                213,
					                60,
					                10
				                ),null,60,10,100,"2012/04/09 12:34:46",null);
	}

	/// <summary>
	/// Parses the resource JSON only on the first call; every call returns that same instance, so a
	/// change made through one caller is visible to all others.
	/// </summary>
	public static ResourceStatus GetResourceStatus ()
	{ 
		if (resourceStatus == null) {
			resourceStatus = ResourceStatus.Parse (@"{
				""fame"" : {
					""current"" : 32.832407407407,
					""total"" : 32.832407407407,
					""next_time"" : 5
				},
				""current_resource"" : {
					""money"" : 20000,
					""mana"" : 10000,
					""rare_metal"" : 0
				},
				""max_resource"" : {
					""money"" : 20000,
					""mana"" : 10000,
					""rare_metal"" : 99999
				},
				""hour_money"" : 3600,
				""hour_mana"" : 60,
				""bonus_hour_money"" : 0,
				""bonus_hour_mana"" : 0,
				""charge_bonus_hour_money"" : 0,
				""charge_bonus_hour_mana"" : 0
			}");
		}
		// Once the field is set, this returns without parsing again.
		return resourceStatus;
	}

	/// <summary>
	/// Builds the list once and returns that same list on every call, so templates changed after
	/// the first call do not reach it.
	/// </summary>
	public List<CardCharacter> GetCardList ()
	{
		if (cardList == null) {
			// Counter captured by the lambda below and shared across the whole Select, so each
			// produced card gets the next number.
			int cardId=10000;
			// The 21 indices select templates: index 2 appears three times, index 8 ten times, and
			// each other listed index once. ToList runs the lambda right away and in list order,
			// so the element at position 0 gets CardId 10000, the fifth element (the third copy of
			// template 2) gets 10004, and the last gets 10020.
			cardList = new List<int>{0,1,2,2,2,3,4,5,6,7,8,8,8,8,8,8,8,8,8,8,9}.Select (x => {
				// Works on the Clone result, not on the stored template, so the CardId and Skill
				// assignments below go to the card in the new list.
				var s = CardCardCharacterList[x].Clone();
				// Replaces the template's card_id, so cards built from the same template still get
				// distinct CardIds.
				s.CardId = cardId++;
				// Replaces each card's skills with the same pair, skill types 2090 and 310,
				// regardless of the skills in its template JSON.
				s.Skill = new List<Skill>{
					new Skill (2090,1,1),new Skill (310,1,0)
				};
				return s;
			}).ToList ();
		
		}
		// Returns the cached list itself, so callers that add, remove or change cards change what
		// every later call returns.
		return cardList;
	}

	/// <summary>
	/// takt用のカード生成
	/// </summary>

	public CardCharacter TreeCard (int idIncrement)
	{

		// Unit 4013, defense 90, the defense ratios, rarity-up values, id 10032 and skill type
		// 2090 match the third template (index 2); the differences are the second param value of
		// 7000, num 0, null updated and credited times, and the computed card id.
		int unitId = 4013;
		// Only the card id depends on the argument: idIncrement 0 gives 15661 and 5 gives 15666;
		// overlapping increments give equal card ids.
		int cardId = 15661 + idIncrement;
		int defense = 90;
		int level = 3;
		bool isNotCard = false;
		var param = new List<double>{ 7000, 7000, 10, 29, 50, 18, 10, 10, 22 };
		var deltaParam = new List<double?>{null, null, null, null, null,null,null,null,null};
		int? exchangeResultNeedSpace = 0;
		var defenseRatio = new List<int?>{ 1, 2, 1, 1, 0, 1 };
		var rarityUp = new List<int?>{ 1, 0, 2, 1, 0 };
		// Fixed, so every card from this method has id 10032, the same as the index-2 template.
		int id = 10032;
		int num = 0;
		string createdAt = "2012-10-12 14:54:10";
		// Left null, while createdAt and trainedAt carry a timestamp string; creditedAt below is
		// null as well.
		string updatedAt = null;
		string trainedAt = "2012-10-12 14:54:10";
		string creditedAt = null;
		bool rebirth = false;
		// A single skill of type 2090 with params 1 and 0, the same values as the index-2
		// template's skill.
		var skill = new List<Skill>{
			new Skill (2090,1,0)
		};

		// Arguments are positional and follow the CardCharacter constructor order; each call
		// returns a new object, and only cardId differs between calls.
		return new CardCharacter (unitId, cardId, defense, level, isNotCard, param, deltaParam, exchangeResultNeedSpace, defenseRatio, rarityUp, id, num, createdAt, updatedAt, trainedAt, creditedAt, rebirth, skill);
	}
}
