using System.Collections.Generic;
using System.Text;
using UnityEngine;


/// <summary>
/// One hero; stats per enhancement rating sit in dicInfoByRating, filled from several rows with the
/// same id.
/// </summary>
public class InfoHero
{
    public int id;
    public bool forUser;            // 유저 전환 가능여부
    public string name;             // 이름
    public int position;            // 롤(1:탑, 2:정글, 3:미드, 4:원딜, 5:서폿), 딱히 사용도엇음. 전부 6으로
    public int hero_category_1;     // 영웅 종제, 111:검사, 112:궁수, 113:기사, 114:도가, 115:무사, 116:반음, 117:사무라이, 118:슈라, 119:음양가, 120:이도류, 121:키메라, 122:탈리온
    public int hero_category_2;     // 영웅 성별, 311:남, 312:여, 313:무성, 314:암컷수컷
    public int unit_class;          // 유닛 클래스
    public int rank;                // 성급
    public int dropRate;            // 드랍 확률 (확률 총합과 비교하여 확률 산출
    public int dropGold;            // 떨굴 코인 수
    public int skillPoint;          // 스킬 포인트 기본 값
    public float skill_point_up;    // 스킬 포인트 획득 증가
    public string skillDesc;        // 스킬 동작 (0 reset)
    public int skill_desc_1;        // 스킬 설명 1
    public int skill_desc_2;        // 스킬 설명 2

    // 강화단계에 따르 능력치
    public Dictionary<int, InfoHeroByRating> dicInfoByRating = new Dictionary<int, InfoHeroByRating>();
}

/// <summary>
/// Stats for one hero at one rating; baseDamageSchool is Phycial when the two damages are equal.
/// </summary>
public class InfoHeroByRating {
    // 강화단계
    public int rating;
    // 물리 공격력
    public int physical_damage;
    // 주술 공격력
    public int magical_damage;
    // 물리 방어력
    public int physical_defense;
    // 주술 방어력
    public int magical_defense;
    // 물리속성/주술속성 중 높은 것
    public eDamageSchool baseDamageSchool;
    // 생명력
    public int hp;
    // 명중률
    public int hit_rate;
    // 차단율
    public int block_rate;
    // 스킬 슬롯별 기본 스킬 등록
    public InfoSkillSet[] skillOrders;
}

public class InfoSkillSet {
    public int slot;
    public int skill_order;
    public int skill_value;
    public int skill_time;
    public int skill_rate;
}

/// <summary>
/// Hero table plus filtered lists built while loading, used for user lists and rank-based random
/// drops.
/// </summary>
public class DicHero {
    
    // value: id
    public static Dictionary<int, InfoHero> dicData;
    public static List<InfoHero> allHerosForUser;
    public static List<InfoHero> allHerosForUserGive;

    // 가챠용 BCAS 등급별 리스트에 아이디만 넣어놓는다.
    public static List<int> allHero_rank_c;
    public static List<int> allHero_rank_b;
    public static List<int> allHero_rank_a;
    public static List<int> allHero_rank_s;

    public static InfoHero GetInfo( int _heroId ) {
        // Throws for an unknown id; GetRank is the lookup that tolerates a missing id.
        return dicData[_heroId];
    }

    // 영웅의 등급 가져오기
    public static int GetRank( int _heroId ) {
        if (dicData.ContainsKey(_heroId)) {
            return dicData[_heroId].rank;
        }
        // An unknown id falls back to rank C.
        return (int)GameBase.GameRank.C;
    }

    /// <summary>
    /// Loads once; totalDropValue is reset here, so it sums only heroes from this single load.
    /// </summary>
    public static void Ready( string path ) {
        if ( dicData != null )
            return;

        dicData = new Dictionary<int, InfoHero>();

        allHerosForUser = new List<InfoHero>();
        allHerosForUserGive = new List<InfoHero>();

        // 랜덤 드롭용 어레이
        allHero_rank_c = new List<int>();
        allHero_rank_b = new List<int>();
        allHero_rank_a = new List<int>();
        allHero_rank_s = new List<int>();

        DicParser dic = DicParser.Read(path);

        totalDropValue = 0;

        InfoHero infoBuf = null;

        while( dic.Next() ) {
            int idx = dic.GetInt("id");

            // Only the first row for an id sets the hero fields and list membership; later rows
            // add only rating stats.
            if ( dicData.ContainsKey( idx ) == false ) {
                infoBuf = new InfoHero();

                bool opened = dic.GetBool( "opened" );

                // ----------- key : Level -----------

                // ID
                infoBuf.id = idx;

                // 유저가 사용 가능한 유닛인가.
                infoBuf.forUser = dic.GetBool( "for_user" );

                // 이름
                infoBuf.name = dic.GetString( "name" );

                // 포지션
                infoBuf.position = dic.GetInt( "position" );

                // 영웅 종류
                infoBuf.hero_category_1 = dic.GetInt( "hero_category_1" );

                // 영웅 성별
                infoBuf.hero_category_2 = dic.GetInt( "hero_category_2" );

                // 유닛 타입
                infoBuf.unit_class = dic.GetInt( "class" );
                
                // 유닛 등급
                infoBuf.rank = dic.GetInt( "rank" );
                
                // 드랍 비율 개념을 100으로 계산하고, 가지고 있는 비율 더해주기
                // 드랍이 되는 영웅만 계산.
                //  - 유저가 사용하지 못하는 유닛은 미보유 처리도 하지 않아 제외하게 된다.
                infoBuf.dropRate = dic.GetInt( "drop_rate" );

                // 영웅 보상으로 지불되는 코인 량
                infoBuf.dropGold = dic.GetInt( "drop_gold" );

                // 스킬포인트
                infoBuf.skillPoint = dic.GetInt( "skill_point" );

                // 스킬 포인트 획득 증가
                infoBuf.skill_point_up = dic.GetFloat("skill_point_up");

                // 스킬동작
                infoBuf.skillDesc = dic.GetString( "skill_desc" );

                // 스킬설명
                infoBuf.skill_desc_1 = dic.GetInt( "skill_desc_1" );

                // 스킬설명
                infoBuf.skill_desc_2 = dic.GetInt( "skill_desc_2" );

                dicData.Add( infoBuf.id, infoBuf );


                // 유저 및 필터용 리스트
                if (infoBuf.forUser)
                    allHerosForUser.Add( infoBuf );
                if ( infoBuf.forUser && opened ) {
                    // totalDropValue sums dropRate over heroes that are both for_user and opened,
                    // so a hero's chance is dropRate / totalDropValue, for example 5 out of a
                    // total of 200 is 2.5%.
                    totalDropValue += infoBuf.dropRate;
                    allHerosForUserGive.Add( infoBuf );
                }

                // The rank lists take the same heroes as allHerosForUserGive; a rank outside S, A,
                // B, C joins no rank list.
                if ( infoBuf.forUser && opened ) {
                    switch (infoBuf.rank) {
                        case (int)GameBase.GameRank.S:
                            allHero_rank_s.Add(infoBuf.id);
                            break;

                        case (int)GameBase.GameRank.A:
                            allHero_rank_a.Add(infoBuf.id);
                            break;

                        case (int)GameBase.GameRank.B:
                            allHero_rank_b.Add(infoBuf.id);
                            break;

                        case (int)GameBase.GameRank.C:
                            allHero_rank_c.Add(infoBuf.id);
                            break;
                    }
                }
            }
            else {
                infoBuf = dicData[idx];
            }



            // ----------- key : BaseInfo, Level -----------

            InfoHeroByRating byRatingBuf = new InfoHeroByRating();

            // 강화단계
            byRatingBuf.rating = dic.GetInt( "rating" );

            // 물리 공격력
            byRatingBuf.physical_damage = dic.GetInt( "physical_damage" );

            // 주술 공격력
            byRatingBuf.magical_damage = dic.GetInt( "magical_damage" );

            // 물리, 주술 중 높은 쪽에 따라 속서과 결정
            if ( byRatingBuf.physical_damage >= byRatingBuf.magical_damage ) {
                byRatingBuf.baseDamageSchool = eDamageSchool.Phycial;
            }
            else {
                byRatingBuf.baseDamageSchool = eDamageSchool.Magical;
            }

            // 물리 방어력
            byRatingBuf.physical_defense = dic.GetInt( "physical_defense" );

            // 주술 방어력
            byRatingBuf.magical_defense = dic.GetInt( "magical_defense" );

            // 생명력
            byRatingBuf.hp = dic.GetInt( "hp" );
            
            // 명중률
            byRatingBuf.hit_rate = dic.GetInt( "Hit_rate" );
            
            // 차단율
            byRatingBuf.block_rate = dic.GetInt( "block_rate" );



            // 스킬 덱
            const int SKILL_COUNT = 2;
            // Exactly two skill slots, numbered 1 and 2, read from columns suffixed 1 and 2.
            byRatingBuf.skillOrders = new InfoSkillSet[SKILL_COUNT];

            // 스킬 세트 1
            byRatingBuf.skillOrders[0] = new InfoSkillSet();

            // 슬롯 번호
            byRatingBuf.skillOrders[0].slot = 1;

            // 실행 순서
            byRatingBuf.skillOrders[0].skill_order = dic.GetInt( "skill_order1" );

            // 스킬 위력
            byRatingBuf.skillOrders[0].skill_value = dic.GetInt( "skill_value1" );

            // 스킬 지속
            byRatingBuf.skillOrders[0].skill_time = dic.GetInt( "skill_time1" );

            // 스킬 발동
            byRatingBuf.skillOrders[0].skill_rate = dic.GetInt( "skill_rate1" );



            // 스킬 세트 2
            byRatingBuf.skillOrders[1] = new InfoSkillSet();

            // 슬롯 번호
            byRatingBuf.skillOrders[1].slot = 2;

            // 실행 순서
            byRatingBuf.skillOrders[1].skill_order = dic.GetInt( "skill_order2" );

            // 스킬 위력
            byRatingBuf.skillOrders[1].skill_value = dic.GetInt( "skill_value2" );

            // 스킬 지속
            byRatingBuf.skillOrders[1].skill_time = dic.GetInt( "skill_time2" );

            // 스킬 발동
            byRatingBuf.skillOrders[1].skill_rate = dic.GetInt( "skill_rate2" );



            // 강화단계별 리스팅
            infoBuf.dicInfoByRating.Add( byRatingBuf.rating, byRatingBuf );
        }
    }

    /// <summary>
    /// Returns the for_user hero that follows _id in dictionary enumeration order, or 0 when _id is
    /// the last or is missing.
    /// </summary>
    public static int GetNextUnit( int _id ) {
        bool action = false;
        int resultID = 0;

        foreach( KeyValuePair<int, InfoHero> info in dicData ) {
            if ( info.Value.forUser == true ) {
                if ( !action && info.Value.id == _id ) {
                    action = true;
                }
                else if ( action == true ) {
                    resultID = info.Value.id;
                    break;
                }
            }
        }

        // 다음 없으면 0;을 줌
        return resultID;
    }

    // 유닛 이름
    public static string GetName( int _heroId ) {
        return dicData[_heroId].name;
    }

    // 기본 스킬 포인트
    public static int GetBaseSkillPoint( int _heroId ) {
        return dicData[_heroId].skillPoint;
    }

    // 스킬 포인트 획득 증가 수치
    public static float GetSkillPointUp(int _heroId) {
        if (dicData.ContainsKey(_heroId)) {
            // The table stores a percent, so 5 becomes 0.05.
            return dicData[_heroId].skill_point_up * 0.01f;
        }
        // An unknown id gives a small nonzero default.
        return 0.001f;
    }

    // 액션 창 노출 순서
    // _rating: 0강 ~ 10강
    // _unitCode: 유닛 종류(잉걸, 다오 등)
    public static InfoSkillSet[] GetSkillOrder( int _unitCode, int _rating ) {
        // Throws if either the hero or the rating is missing.
        return dicData[_unitCode].dicInfoByRating[_rating].skillOrders;
    }

    // 유닛 하얀 페이스 아이콘
    public static string GetFaceIcon( int _unitCode ) {
        return string.Format( "icon_face_{0}", _unitCode );
    }

    // 유닛 바디 포함 아이콘
    public static string GetFaceIconWithBody( int _unitCode ) {
        return string.Format( "icon_body_{0}", _unitCode );
    }

    /// <summary>
    /// Only valid after DicHero.Ready has run.
    /// </summary>
    public static int totalDropValue = 0;
}
