/*
 * Holds static game-wide settings and builds two shared lookup structures on request.
 * InitializeHeadSpriteDictionary fills HeadSpriteDictionary with a sprite list for each
 * RoleHeadCategory member, keyed by the member's name. It loads each list through
 * GetHeadSpriteGroup from Resources under RoleHeadPath. InitializeBallStasticDataStructure creates
 * zeroed per-colour counters and stores them in BallStasticData. Neither method runs by itself, so
 * callers must invoke them before reading the dictionary or the counters.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts
{
    public static class GlobalInit
    {
        /// <summary>
        /// A folder relative to Resources. A sprite's path is this prefix plus the category name,
        /// with a numeric suffix for frames after the first.
        /// </summary>
        static string RoleHeadPath = "BearCooking/Role/HeadSprite/";
        public static Vector3 ElementInShoppingCartScaleSize = new Vector3(0.2f, 0.2f, 1f);
        public static int TextDataStructure_DefaultPositionIndex = -1;
        /// <summary>
        /// Keyed by RoleHeadCategory.ToString(), such as "Koala", not by the numeric enum value. It
        /// stays empty until InitializeHeadSpriteDictionary runs.
        /// </summary>
        public static Dictionary<string, List<Sprite>> HeadSpriteDictionary =
            new Dictionary<string, List<Sprite>>();
        /// <summary>
        /// 角色頭像種類
        /// </summary>
        public enum RoleHeadCategory
        {
            /// <summary>
            /// Members without explicit values count up from 1, so Koala is 2 and Alpaca is 11. The
            /// values 12 and 13 have no member, and the explicit values run from 14 to 32 with no
            /// gaps.
            /// </summary>
            ChuanTai = 1,
            Koala,
            PolarBear,
            RedPanda,
            Panda,
            Monkey,
            Rabbit,
            Shiba,
            KUA,
            Telli,
            Alpaca,
            Baby_Pygoscelis_adeliae = 14,
            Aptenodytes_patagonicus = 15,
            Eudyptes_chrysolophus = 16,
            Pygoscelis_adeliae = 17,
            Pygoscelis_antarcticus = 18,
            Pygoscelis_papua = 19,
            Cat = 20,
            Pug = 21,
            Buck = 22,
            Hedgehog = 23,
            Zebra = 24,
            Lizard = 25,
            Giraffe = 26,
            Kangaroo = 27,
            Hippo = 28,
            Pig = 29,
            Elephant = 30,
            Crocodile = 31,
            Rhinoceros = 32,
        }


        /// <summary>
        /// The values are 1 and 2. No member has 0, so default(TextPlayCategory) matches no named
        /// member.
        /// </summary>
        public enum TextPlayCategory
        {
            Ordinary = 1,
            Special = 2,
        }



        public static void InitializeHeadSpriteDictionary()
        {
            // Clearing first lets this method run more than once, since Dictionary.Add throws on a
            // key that is already present.
            HeadSpriteDictionary.Clear();
            // Each of the 30 enum members is added exactly once. A new member needs its own line
            // here, or it will have no entry.
            HeadSpriteDictionary.Add(RoleHeadCategory.Alpaca.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Alpaca));
            HeadSpriteDictionary.Add(RoleHeadCategory.Baby_Pygoscelis_adeliae.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Baby_Pygoscelis_adeliae));
            HeadSpriteDictionary.Add(RoleHeadCategory.Aptenodytes_patagonicus.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Aptenodytes_patagonicus));
            HeadSpriteDictionary.Add(RoleHeadCategory.Eudyptes_chrysolophus.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Eudyptes_chrysolophus));
            HeadSpriteDictionary.Add(RoleHeadCategory.Pygoscelis_adeliae.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Pygoscelis_adeliae));
            HeadSpriteDictionary.Add(RoleHeadCategory.Pygoscelis_antarcticus.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Pygoscelis_antarcticus));
            HeadSpriteDictionary.Add(RoleHeadCategory.Pygoscelis_papua.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Pygoscelis_papua));
            HeadSpriteDictionary.Add(RoleHeadCategory.ChuanTai.ToString(), GetHeadSpriteGroup(RoleHeadCategory.ChuanTai));
            HeadSpriteDictionary.Add(RoleHeadCategory.Hippo.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Hippo));
            HeadSpriteDictionary.Add(RoleHeadCategory.Koala.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Koala));
            HeadSpriteDictionary.Add(RoleHeadCategory.KUA.ToString(), GetHeadSpriteGroup(RoleHeadCategory.KUA));
            HeadSpriteDictionary.Add(RoleHeadCategory.Monkey.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Monkey));
            HeadSpriteDictionary.Add(RoleHeadCategory.Panda.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Panda));
            HeadSpriteDictionary.Add(RoleHeadCategory.Pig.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Pig));
            HeadSpriteDictionary.Add(RoleHeadCategory.PolarBear.ToString(), GetHeadSpriteGroup(RoleHeadCategory.PolarBear));
            HeadSpriteDictionary.Add(RoleHeadCategory.Rabbit.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Rabbit));
            HeadSpriteDictionary.Add(RoleHeadCategory.RedPanda.ToString(), GetHeadSpriteGroup(RoleHeadCategory.RedPanda));
            HeadSpriteDictionary.Add(RoleHeadCategory.Shiba.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Shiba));
            HeadSpriteDictionary.Add(RoleHeadCategory.Telli.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Telli));
            HeadSpriteDictionary.Add(RoleHeadCategory.Cat.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Cat));
            HeadSpriteDictionary.Add(RoleHeadCategory.Pug.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Pug));
            HeadSpriteDictionary.Add(RoleHeadCategory.Buck.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Buck));
            HeadSpriteDictionary.Add(RoleHeadCategory.Hedgehog.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Hedgehog));
            HeadSpriteDictionary.Add(RoleHeadCategory.Zebra.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Zebra));
            HeadSpriteDictionary.Add(RoleHeadCategory.Lizard.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Lizard));
            HeadSpriteDictionary.Add(RoleHeadCategory.Giraffe.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Giraffe));
            HeadSpriteDictionary.Add(RoleHeadCategory.Kangaroo.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Kangaroo));
            HeadSpriteDictionary.Add(RoleHeadCategory.Elephant.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Elephant));
            HeadSpriteDictionary.Add(RoleHeadCategory.Crocodile.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Crocodile));
            HeadSpriteDictionary.Add(RoleHeadCategory.Rhinoceros.ToString(), GetHeadSpriteGroup(RoleHeadCategory.Rhinoceros));



        }

        static List<Sprite> GetHeadSpriteGroup(RoleHeadCategory HeadCategory)
        {
            // Each head gets two sprites. Index 0 loads the bare name and index 1 the name with
            // suffix 1; for Koala these are .../Koala and .../Koala1.
            int ST_MaxCount = 2;
            List<Sprite> SpriteList = new List<Sprite>();
            for (int i = 0; i < ST_MaxCount; i++)
            {
                if (i > 0)
                {
                    // Resources.Load returns null when no sprite exists at the path, and that null
                    // is still added. The list therefore always has two entries.
                    SpriteList.Add(Resources.Load<Sprite>(RoleHeadPath + HeadCategory.ToString() + i.ToString()));
                }
                else
                {
                    SpriteList.Add(Resources.Load<Sprite>(RoleHeadPath + HeadCategory.ToString()));
                }

            }
            return SpriteList;

        }
        public static void InitializeBallStasticDataStructure()
        {
            // Twelve counters, covering the six colours and their Super forms, all starting at
            // zero.
            Dictionary<BallCategory, int> ball_count = new Dictionary<BallCategory, int>();
            ball_count.Add(BallCategory.BallRed, 0);
            ball_count.Add(BallCategory.BallOrange, 0);
            ball_count.Add(BallCategory.BallYellow, 0);
            ball_count.Add(BallCategory.BallGreen, 0);
            ball_count.Add(BallCategory.BallPupple, 0);
            ball_count.Add(BallCategory.BallWhite, 0);

            ball_count.Add(BallCategory.BallRedSuper, 0);
            ball_count.Add(BallCategory.BallOrangeSuper, 0);
            ball_count.Add(BallCategory.BallYellowSuper, 0);
            ball_count.Add(BallCategory.BallGreenSuper, 0);
            ball_count.Add(BallCategory.BallPuppleSuper, 0);
            ball_count.Add(BallCategory.BallWhiteSuper, 0);
            // The dictionary is replaced rather than cleared. Any earlier reference to the old
            // dictionary keeps its old counts.
            BallStasticData.ball_count = ball_count;

            // A new instance is created so that ball_total_count does not share one dictionary
            // with ball_count. It tracks only the six base colours.
            ball_count = new Dictionary<BallCategory, int>();
            ball_count.Add(BallCategory.BallRed, 0);
            ball_count.Add(BallCategory.BallOrange, 0);
            ball_count.Add(BallCategory.BallYellow, 0);
            ball_count.Add(BallCategory.BallGreen, 0);
            ball_count.Add(BallCategory.BallPupple, 0);
            ball_count.Add(BallCategory.BallWhite, 0);
            BallStasticData.ball_total_count = ball_count;
        }




    }
}
