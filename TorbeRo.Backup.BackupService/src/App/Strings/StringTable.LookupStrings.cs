/*
 * Each accessor here returns one numbered string from the shared StringTable.Entries array,
 * covering slots 748 through 1115 with one accessor per slot. A slot that already holds a non-null
 * string is returned at once. A null slot instead returns the result of StringTable.qu, called
 * with the same slot index, an offset and a length. The offsets run back to back: each one equals
 * the previous offset plus the previous length, so the 368 ranges cover 24834 up to 36639 (11805
 * in total) with no gap or overlap. A new or moved accessor must keep its array index, its first
 * qu argument and this running offset in step.
 */
namespace App.Strings
{
    internal partial class StringTable
    {
        public static string LookupString748()
        {
            // Only a null slot reaches qu, and its first argument matches the array index. The
            // offset and length work out as 24834 plus 30, which gives 24864, the offset used by
            // entry 749.
            return StringTable.Entries[748] ?? StringTable.qu(748, 24834, 30);
        }

        public static string LookupString749()
        {
            // 24864 plus 39 gives 24903, the offset of entry 750.
            return StringTable.Entries[749] ?? StringTable.qu(749, 24864, 39);
        }

        public static string LookupString750()
        {
            // 24903 plus 49 gives 24952, the next offset.
            return StringTable.Entries[750] ?? StringTable.qu(750, 24903, 49);
        }

        public static string LookupString751()
        {
            // 24952 plus 23 gives 24975, where entry 752 starts.
            return StringTable.Entries[751] ?? StringTable.qu(751, 24952, 23);
        }

        public static string LookupString752()
        {
            // 24975 plus 26 gives 25001, the next offset.
            return StringTable.Entries[752] ?? StringTable.qu(752, 24975, 26);
        }

        public static string LookupString753()
        {
            // 25001 plus 33 gives 25034, the next offset.
            return StringTable.Entries[753] ?? StringTable.qu(753, 25001, 33);
        }

        public static string LookupString754()
        {
            // 25034 plus 47 gives 25081, the next offset.
            return StringTable.Entries[754] ?? StringTable.qu(754, 25034, 47);
        }

        public static string LookupString755()
        {
            // 25081 plus 60 gives 25141, the next offset.
            return StringTable.Entries[755] ?? StringTable.qu(755, 25081, 60);
        }

        public static string LookupString756()
        {
            // 25141 plus 25 gives 25166, the next offset.
            return StringTable.Entries[756] ?? StringTable.qu(756, 25141, 25);
        }

        public static string LookupString757()
        {
            // 25166 plus 44 gives 25210, the next offset.
            return StringTable.Entries[757] ?? StringTable.qu(757, 25166, 44);
        }

        public static string LookupString758()
        {
            // 25210 plus 61 gives 25271, the next offset.
            return StringTable.Entries[758] ?? StringTable.qu(758, 25210, 61);
        }

        public static string LookupString759()
        {
            // 25271 plus 8 gives 25279, the next offset.
            return StringTable.Entries[759] ?? StringTable.qu(759, 25271, 8);
        }

        public static string LookupString760()
        {
            // 25279 plus 25 gives 25304, the next offset.
            return StringTable.Entries[760] ?? StringTable.qu(760, 25279, 25);
        }

        public static string LookupString761()
        {
            // 25304 plus 25 gives 25329, the next offset.
            return StringTable.Entries[761] ?? StringTable.qu(761, 25304, 25);
        }

        public static string LookupString762()
        {
            // 25329 plus 28 gives 25357, the next offset.
            return StringTable.Entries[762] ?? StringTable.qu(762, 25329, 28);
        }

        public static string LookupString763()
        {
            // 25357 plus 26 gives 25383, the next offset.
            return StringTable.Entries[763] ?? StringTable.qu(763, 25357, 26);
        }

        public static string LookupString764()
        {
            // 25383 plus 41 gives 25424, the next offset.
            return StringTable.Entries[764] ?? StringTable.qu(764, 25383, 41);
        }

        public static string LookupString765()
        {
            // 25424 plus 53 gives 25477, the next offset.
            return StringTable.Entries[765] ?? StringTable.qu(765, 25424, 53);
        }

        public static string LookupString766()
        {
            // 25477 plus 76 gives 25553, the next offset.
            return StringTable.Entries[766] ?? StringTable.qu(766, 25477, 76);
        }

        public static string LookupString767()
        {
            // 25553 plus 52 gives 25605, the next offset.
            return StringTable.Entries[767] ?? StringTable.qu(767, 25553, 52);
        }

        public static string LookupString768()
        {
            // 25605 plus 44 gives 25649, the next offset.
            return StringTable.Entries[768] ?? StringTable.qu(768, 25605, 44);
        }

        public static string LookupString769()
        {
            // 25649 plus 25 gives 25674, the next offset.
            return StringTable.Entries[769] ?? StringTable.qu(769, 25649, 25);
        }

        public static string LookupString770()
        {
            // 25674 plus 30 gives 25704, the next offset.
            return StringTable.Entries[770] ?? StringTable.qu(770, 25674, 30);
        }

        public static string LookupString771()
        {
            // 25704 plus 42 gives 25746, the next offset.
            return StringTable.Entries[771] ?? StringTable.qu(771, 25704, 42);
        }

        public static string LookupString772()
        {
            // 25746 plus 28 gives 25774, the next offset.
            return StringTable.Entries[772] ?? StringTable.qu(772, 25746, 28);
        }

        public static string LookupString773()
        {
            // 25774 plus 29 gives 25803, the next offset.
            return StringTable.Entries[773] ?? StringTable.qu(773, 25774, 29);
        }

        public static string LookupString774()
        {
            // 25803 plus 26 gives 25829, the next offset.
            return StringTable.Entries[774] ?? StringTable.qu(774, 25803, 26);
        }

        public static string LookupString775()
        {
            // 25829 plus 52 gives 25881, the next offset.
            return StringTable.Entries[775] ?? StringTable.qu(775, 25829, 52);
        }

        public static string LookupString776()
        {
            // 25881 plus 47 gives 25928, the next offset.
            return StringTable.Entries[776] ?? StringTable.qu(776, 25881, 47);
        }

        public static string LookupString777()
        {
            // 25928 plus 53 gives 25981, the next offset.
            return StringTable.Entries[777] ?? StringTable.qu(777, 25928, 53);
        }

        public static string LookupString778()
        {
            // 25981 plus 44 gives 26025, the next offset.
            return StringTable.Entries[778] ?? StringTable.qu(778, 25981, 44);
        }

        public static string LookupString779()
        {
            // 26025 plus 64 gives 26089, the next offset.
            return StringTable.Entries[779] ?? StringTable.qu(779, 26025, 64);
        }

        public static string LookupString780()
        {
            // 26089 plus 17 gives 26106, the next offset.
            return StringTable.Entries[780] ?? StringTable.qu(780, 26089, 17);
        }

        public static string LookupString781()
        {
            // 26106 plus 26 gives 26132, the next offset.
            return StringTable.Entries[781] ?? StringTable.qu(781, 26106, 26);
        }

        public static string LookupString782()
        {
            // 26132 plus 56 gives 26188, the next offset.
            return StringTable.Entries[782] ?? StringTable.qu(782, 26132, 56);
        }

        public static string LookupString783()
        {
            // 26188 plus 42 gives 26230, the next offset.
            return StringTable.Entries[783] ?? StringTable.qu(783, 26188, 42);
        }

        public static string LookupString784()
        {
            // 26230 plus 20 gives 26250, the next offset.
            return StringTable.Entries[784] ?? StringTable.qu(784, 26230, 20);
        }

        public static string LookupString785()
        {
            // 26250 plus 14 gives 26264, the next offset.
            return StringTable.Entries[785] ?? StringTable.qu(785, 26250, 14);
        }

        public static string LookupString786()
        {
            // This is the first of three length-4 ranges in a row (786 to 788): 26264 plus 4 gives
            // 26268.
            return StringTable.Entries[786] ?? StringTable.qu(786, 26264, 4);
        }

        public static string LookupString787()
        {
            // 26268 plus 4 gives 26272, the next offset.
            return StringTable.Entries[787] ?? StringTable.qu(787, 26268, 4);
        }

        public static string LookupString788()
        {
            // 26272 plus 4 gives 26276, the next offset.
            return StringTable.Entries[788] ?? StringTable.qu(788, 26272, 4);
        }

        public static string LookupString789()
        {
            // 26276 plus 11 gives 26287, the next offset.
            return StringTable.Entries[789] ?? StringTable.qu(789, 26276, 11);
        }

        public static string LookupString790()
        {
            // 26287 plus 45 gives 26332, the next offset.
            return StringTable.Entries[790] ?? StringTable.qu(790, 26287, 45);
        }

        public static string LookupString791()
        {
            // 26332 plus 44 gives 26376, the next offset.
            return StringTable.Entries[791] ?? StringTable.qu(791, 26332, 44);
        }

        public static string LookupString792()
        {
            // 26376 plus 25 gives 26401, the next offset.
            return StringTable.Entries[792] ?? StringTable.qu(792, 26376, 25);
        }

        public static string LookupString793()
        {
            // 26401 plus 31 gives 26432, the next offset.
            return StringTable.Entries[793] ?? StringTable.qu(793, 26401, 31);
        }

        public static string LookupString794()
        {
            // 26432 plus 21 gives 26453, the next offset.
            return StringTable.Entries[794] ?? StringTable.qu(794, 26432, 21);
        }

        public static string LookupString795()
        {
            // 26453 plus 10 gives 26463, the next offset.
            return StringTable.Entries[795] ?? StringTable.qu(795, 26453, 10);
        }

        public static string LookupString796()
        {
            // 26463 plus 8 gives 26471, the next offset.
            return StringTable.Entries[796] ?? StringTable.qu(796, 26463, 8);
        }

        public static string LookupString797()
        {
            // 26471 plus 8 gives 26479, the next offset.
            return StringTable.Entries[797] ?? StringTable.qu(797, 26471, 8);
        }

        public static string LookupString798()
        {
            // 26479 plus 6 gives 26485, the next offset.
            return StringTable.Entries[798] ?? StringTable.qu(798, 26479, 6);
        }

        public static string LookupString799()
        {
            // 26485 plus 25 gives 26510, the next offset.
            return StringTable.Entries[799] ?? StringTable.qu(799, 26485, 25);
        }

        public static string LookupString800()
        {
            // 26510 plus 6 gives 26516, the next offset.
            return StringTable.Entries[800] ?? StringTable.qu(800, 26510, 6);
        }

        public static string LookupString801()
        {
            // 26516 plus 52 gives 26568, the next offset.
            return StringTable.Entries[801] ?? StringTable.qu(801, 26516, 52);
        }

        public static string LookupString802()
        {
            // 26568 plus 11 gives 26579, the next offset.
            return StringTable.Entries[802] ?? StringTable.qu(802, 26568, 11);
        }

        public static string LookupString803()
        {
            // At 121, this is the longest range in the file: 26579 plus 121 gives 26700, the
            // offset of entry 804.
            return StringTable.Entries[803] ?? StringTable.qu(803, 26579, 121);
        }

        public static string LookupString804()
        {
            // 26700 plus 44 gives 26744, the next offset.
            return StringTable.Entries[804] ?? StringTable.qu(804, 26700, 44);
        }

        public static string LookupString805()
        {
            // 26744 plus 18 gives 26762, the next offset.
            return StringTable.Entries[805] ?? StringTable.qu(805, 26744, 18);
        }

        public static string LookupString806()
        {
            // 26762 plus 35 gives 26797, the next offset.
            return StringTable.Entries[806] ?? StringTable.qu(806, 26762, 35);
        }

        public static string LookupString807()
        {
            // 26797 plus 34 gives 26831, the next offset.
            return StringTable.Entries[807] ?? StringTable.qu(807, 26797, 34);
        }

        public static string LookupString808()
        {
            // 26831 plus 11 gives 26842, the next offset.
            return StringTable.Entries[808] ?? StringTable.qu(808, 26831, 11);
        }

        public static string LookupString809()
        {
            // 26842 plus 36 gives 26878, the next offset.
            return StringTable.Entries[809] ?? StringTable.qu(809, 26842, 36);
        }

        public static string LookupString810()
        {
            // 26878 plus 43 gives 26921, the next offset.
            return StringTable.Entries[810] ?? StringTable.qu(810, 26878, 43);
        }

        public static string LookupString811()
        {
            // 26921 plus 7 gives 26928, the next offset.
            return StringTable.Entries[811] ?? StringTable.qu(811, 26921, 7);
        }

        public static string LookupString812()
        {
            // 26928 plus 31 gives 26959, the next offset.
            return StringTable.Entries[812] ?? StringTable.qu(812, 26928, 31);
        }

        public static string LookupString813()
        {
            // 26959 plus 25 gives 26984, the next offset.
            return StringTable.Entries[813] ?? StringTable.qu(813, 26959, 25);
        }

        public static string LookupString814()
        {
            // 26984 plus 6 gives 26990, the next offset.
            return StringTable.Entries[814] ?? StringTable.qu(814, 26984, 6);
        }

        public static string LookupString815()
        {
            // 26990 plus 31 gives 27021, the next offset.
            return StringTable.Entries[815] ?? StringTable.qu(815, 26990, 31);
        }

        public static string LookupString816()
        {
            // 27021 plus 32 gives 27053, the next offset.
            return StringTable.Entries[816] ?? StringTable.qu(816, 27021, 32);
        }

        public static string LookupString817()
        {
            // 27053 plus 40 gives 27093, the next offset.
            return StringTable.Entries[817] ?? StringTable.qu(817, 27053, 40);
        }

        public static string LookupString818()
        {
            // 27093 plus 43 gives 27136, the next offset.
            return StringTable.Entries[818] ?? StringTable.qu(818, 27093, 43);
        }

        public static string LookupString819()
        {
            // 27136 plus 31 gives 27167, the next offset.
            return StringTable.Entries[819] ?? StringTable.qu(819, 27136, 31);
        }

        public static string LookupString820()
        {
            // 27167 plus 19 gives 27186, the next offset.
            return StringTable.Entries[820] ?? StringTable.qu(820, 27167, 19);
        }

        public static string LookupString821()
        {
            // 27186 plus 24 gives 27210, the next offset.
            return StringTable.Entries[821] ?? StringTable.qu(821, 27186, 24);
        }

        public static string LookupString822()
        {
            // 27210 plus 23 gives 27233, the next offset.
            return StringTable.Entries[822] ?? StringTable.qu(822, 27210, 23);
        }

        public static string LookupString823()
        {
            // 27233 plus 33 gives 27266, the next offset.
            return StringTable.Entries[823] ?? StringTable.qu(823, 27233, 33);
        }

        public static string LookupString824()
        {
            // 27266 plus 31 gives 27297, the next offset.
            return StringTable.Entries[824] ?? StringTable.qu(824, 27266, 31);
        }

        public static string LookupString825()
        {
            // 27297 plus 33 gives 27330, the next offset.
            return StringTable.Entries[825] ?? StringTable.qu(825, 27297, 33);
        }

        public static string LookupString826()
        {
            // 27330 plus 28 gives 27358, the next offset.
            return StringTable.Entries[826] ?? StringTable.qu(826, 27330, 28);
        }

        public static string LookupString827()
        {
            // 27358 plus 29 gives 27387, the next offset.
            return StringTable.Entries[827] ?? StringTable.qu(827, 27358, 29);
        }

        public static string LookupString828()
        {
            // 27387 plus 37 gives 27424, the next offset.
            return StringTable.Entries[828] ?? StringTable.qu(828, 27387, 37);
        }

        public static string LookupString829()
        {
            // 27424 plus 49 gives 27473, the next offset.
            return StringTable.Entries[829] ?? StringTable.qu(829, 27424, 49);
        }

        public static string LookupString830()
        {
            // 27473 plus 40 gives 27513, the next offset.
            return StringTable.Entries[830] ?? StringTable.qu(830, 27473, 40);
        }

        public static string LookupString831()
        {
            // 27513 plus 25 gives 27538, the next offset.
            return StringTable.Entries[831] ?? StringTable.qu(831, 27513, 25);
        }

        public static string LookupString832()
        {
            // 27538 plus 20 gives 27558, the next offset.
            return StringTable.Entries[832] ?? StringTable.qu(832, 27538, 20);
        }

        public static string LookupString833()
        {
            // 27558 plus 24 gives 27582, the next offset.
            return StringTable.Entries[833] ?? StringTable.qu(833, 27558, 24);
        }

        public static string LookupString834()
        {
            // 27582 plus 12 gives 27594, the next offset.
            return StringTable.Entries[834] ?? StringTable.qu(834, 27582, 12);
        }

        public static string LookupString835()
        {
            // 27594 plus 42 gives 27636, the next offset.
            return StringTable.Entries[835] ?? StringTable.qu(835, 27594, 42);
        }

        public static string LookupString836()
        {
            // 27636 plus 40 gives 27676, the next offset.
            return StringTable.Entries[836] ?? StringTable.qu(836, 27636, 40);
        }

        public static string LookupString837()
        {
            // 27676 plus 4 gives 27680, the next offset.
            return StringTable.Entries[837] ?? StringTable.qu(837, 27676, 4);
        }

        public static string LookupString838()
        {
            // 27680 plus 28 gives 27708, the next offset.
            return StringTable.Entries[838] ?? StringTable.qu(838, 27680, 28);
        }

        public static string LookupString839()
        {
            // 27708 plus 14 gives 27722, the next offset.
            return StringTable.Entries[839] ?? StringTable.qu(839, 27708, 14);
        }

        public static string LookupString840()
        {
            // 27722 plus 20 gives 27742, the next offset.
            return StringTable.Entries[840] ?? StringTable.qu(840, 27722, 20);
        }

        public static string LookupString841()
        {
            // 27742 plus 10 gives 27752, the next offset.
            return StringTable.Entries[841] ?? StringTable.qu(841, 27742, 10);
        }

        public static string LookupString842()
        {
            // 27752 plus 7 gives 27759, the next offset.
            return StringTable.Entries[842] ?? StringTable.qu(842, 27752, 7);
        }

        public static string LookupString843()
        {
            // 27759 plus 24 gives 27783, the next offset.
            return StringTable.Entries[843] ?? StringTable.qu(843, 27759, 24);
        }

        public static string LookupString844()
        {
            // 27783 plus 10 gives 27793, the next offset.
            return StringTable.Entries[844] ?? StringTable.qu(844, 27783, 10);
        }

        public static string LookupString845()
        {
            // 27793 plus 7 gives 27800, the next offset.
            return StringTable.Entries[845] ?? StringTable.qu(845, 27793, 7);
        }

        public static string LookupString846()
        {
            // 27800 plus 14 gives 27814, the next offset.
            return StringTable.Entries[846] ?? StringTable.qu(846, 27800, 14);
        }

        public static string LookupString847()
        {
            // 27814 plus 16 gives 27830, the next offset.
            return StringTable.Entries[847] ?? StringTable.qu(847, 27814, 16);
        }

        public static string LookupString848()
        {
            // 27830 plus 11 gives 27841, the next offset.
            return StringTable.Entries[848] ?? StringTable.qu(848, 27830, 11);
        }

        public static string LookupString849()
        {
            // 27841 plus 54 gives 27895, the next offset.
            return StringTable.Entries[849] ?? StringTable.qu(849, 27841, 54);
        }

        public static string LookupString850()
        {
            // 27895 plus 6 gives 27901, the next offset.
            return StringTable.Entries[850] ?? StringTable.qu(850, 27895, 6);
        }

        public static string LookupString851()
        {
            // 27901 plus 27 gives 27928, the next offset.
            return StringTable.Entries[851] ?? StringTable.qu(851, 27901, 27);
        }

        public static string LookupString852()
        {
            // 27928 plus 74 gives 28002, the next offset.
            return StringTable.Entries[852] ?? StringTable.qu(852, 27928, 74);
        }

        public static string LookupString853()
        {
            // 28002 plus 75 gives 28077, the next offset.
            return StringTable.Entries[853] ?? StringTable.qu(853, 28002, 75);
        }

        public static string LookupString854()
        {
            // 28077 plus 6 gives 28083, the next offset.
            return StringTable.Entries[854] ?? StringTable.qu(854, 28077, 6);
        }

        public static string LookupString855()
        {
            // 28083 plus 57 gives 28140, the next offset.
            return StringTable.Entries[855] ?? StringTable.qu(855, 28083, 57);
        }

        public static string LookupString856()
        {
            // 28140 plus 75 gives 28215, the next offset.
            return StringTable.Entries[856] ?? StringTable.qu(856, 28140, 75);
        }

        public static string LookupString857()
        {
            // 28215 plus 43 gives 28258, the next offset.
            return StringTable.Entries[857] ?? StringTable.qu(857, 28215, 43);
        }

        public static string LookupString858()
        {
            // 28258 plus 84 gives 28342, the next offset.
            return StringTable.Entries[858] ?? StringTable.qu(858, 28258, 84);
        }

        public static string LookupString859()
        {
            // 28342 plus 26 gives 28368, the next offset.
            return StringTable.Entries[859] ?? StringTable.qu(859, 28342, 26);
        }

        public static string LookupString860()
        {
            // 28368 plus 7 gives 28375, the next offset.
            return StringTable.Entries[860] ?? StringTable.qu(860, 28368, 7);
        }

        public static string LookupString861()
        {
            // 28375 plus 36 gives 28411, the next offset.
            return StringTable.Entries[861] ?? StringTable.qu(861, 28375, 36);
        }

        public static string LookupString862()
        {
            // 28411 plus 20 gives 28431, the next offset.
            return StringTable.Entries[862] ?? StringTable.qu(862, 28411, 20);
        }

        public static string LookupString863()
        {
            // 28431 plus 43 gives 28474, the next offset.
            return StringTable.Entries[863] ?? StringTable.qu(863, 28431, 43);
        }

        public static string LookupString864()
        {
            // 28474 plus 29 gives 28503, the next offset.
            return StringTable.Entries[864] ?? StringTable.qu(864, 28474, 29);
        }

        public static string LookupString865()
        {
            // 28503 plus 45 gives 28548, the next offset.
            return StringTable.Entries[865] ?? StringTable.qu(865, 28503, 45);
        }

        public static string LookupString866()
        {
            // 28548 plus 4 gives 28552, the next offset.
            return StringTable.Entries[866] ?? StringTable.qu(866, 28548, 4);
        }

        public static string LookupString867()
        {
            // 28552 plus 8 gives 28560, the next offset.
            return StringTable.Entries[867] ?? StringTable.qu(867, 28552, 8);
        }

        public static string LookupString868()
        {
            // 28560 plus 34 gives 28594, the next offset.
            return StringTable.Entries[868] ?? StringTable.qu(868, 28560, 34);
        }

        public static string LookupString869()
        {
            // 28594 plus 104 gives 28698, the next offset.
            return StringTable.Entries[869] ?? StringTable.qu(869, 28594, 104);
        }

        public static string LookupString870()
        {
            // 28698 plus 56 gives 28754, the next offset.
            return StringTable.Entries[870] ?? StringTable.qu(870, 28698, 56);
        }

        public static string LookupString871()
        {
            // 28754 plus 77 gives 28831, the next offset.
            return StringTable.Entries[871] ?? StringTable.qu(871, 28754, 77);
        }

        public static string LookupString872()
        {
            // 28831 plus 20 gives 28851, the next offset.
            return StringTable.Entries[872] ?? StringTable.qu(872, 28831, 20);
        }

        public static string LookupString873()
        {
            // 28851 plus 39 gives 28890, the next offset.
            return StringTable.Entries[873] ?? StringTable.qu(873, 28851, 39);
        }

        public static string LookupString874()
        {
            // 28890 plus 62 gives 28952, the next offset.
            return StringTable.Entries[874] ?? StringTable.qu(874, 28890, 62);
        }

        public static string LookupString875()
        {
            // 28952 plus 34 gives 28986, the next offset.
            return StringTable.Entries[875] ?? StringTable.qu(875, 28952, 34);
        }

        public static string LookupString876()
        {
            // 28986 plus 39 gives 29025, the next offset.
            return StringTable.Entries[876] ?? StringTable.qu(876, 28986, 39);
        }

        public static string LookupString877()
        {
            // 29025 plus 42 gives 29067, the next offset.
            return StringTable.Entries[877] ?? StringTable.qu(877, 29025, 42);
        }

        public static string LookupString878()
        {
            // This is the first of three length-15 ranges (878 to 880): 29067 plus 15 gives 29082.
            return StringTable.Entries[878] ?? StringTable.qu(878, 29067, 15);
        }

        public static string LookupString879()
        {
            // 29082 plus 15 gives 29097, the next offset.
            return StringTable.Entries[879] ?? StringTable.qu(879, 29082, 15);
        }

        public static string LookupString880()
        {
            // 29097 plus 15 gives 29112, the next offset.
            return StringTable.Entries[880] ?? StringTable.qu(880, 29097, 15);
        }

        public static string LookupString881()
        {
            // 29112 plus 93 gives 29205, the next offset.
            return StringTable.Entries[881] ?? StringTable.qu(881, 29112, 93);
        }

        public static string LookupString882()
        {
            // 29205 plus 25 gives 29230, the next offset.
            return StringTable.Entries[882] ?? StringTable.qu(882, 29205, 25);
        }

        public static string LookupString883()
        {
            // 29230 plus 35 gives 29265, the next offset.
            return StringTable.Entries[883] ?? StringTable.qu(883, 29230, 35);
        }

        public static string LookupString884()
        {
            // 29265 plus 19 gives 29284, the next offset.
            return StringTable.Entries[884] ?? StringTable.qu(884, 29265, 19);
        }

        public static string LookupString885()
        {
            // 29284 plus 40 gives 29324, the next offset.
            return StringTable.Entries[885] ?? StringTable.qu(885, 29284, 40);
        }

        public static string LookupString886()
        {
            // 29324 plus 34 gives 29358, the next offset.
            return StringTable.Entries[886] ?? StringTable.qu(886, 29324, 34);
        }

        public static string LookupString887()
        {
            // 29358 plus 39 gives 29397, the next offset.
            return StringTable.Entries[887] ?? StringTable.qu(887, 29358, 39);
        }

        public static string LookupString888()
        {
            // 29397 plus 23 gives 29420, the next offset.
            return StringTable.Entries[888] ?? StringTable.qu(888, 29397, 23);
        }

        public static string LookupString889()
        {
            // 29420 plus 19 gives 29439, the next offset.
            return StringTable.Entries[889] ?? StringTable.qu(889, 29420, 19);
        }

        public static string LookupString890()
        {
            // 29439 plus 23 gives 29462, the next offset.
            return StringTable.Entries[890] ?? StringTable.qu(890, 29439, 23);
        }

        public static string LookupString891()
        {
            // 29462 plus 27 gives 29489, the next offset.
            return StringTable.Entries[891] ?? StringTable.qu(891, 29462, 27);
        }

        public static string LookupString892()
        {
            // 29489 plus 17 gives 29506, the next offset.
            return StringTable.Entries[892] ?? StringTable.qu(892, 29489, 17);
        }

        public static string LookupString893()
        {
            // 29506 plus 20 gives 29526, the next offset.
            return StringTable.Entries[893] ?? StringTable.qu(893, 29506, 20);
        }

        public static string LookupString894()
        {
            // 29526 plus 41 gives 29567, the next offset.
            return StringTable.Entries[894] ?? StringTable.qu(894, 29526, 41);
        }

        public static string LookupString895()
        {
            // 29567 plus 36 gives 29603, the next offset.
            return StringTable.Entries[895] ?? StringTable.qu(895, 29567, 36);
        }

        public static string LookupString896()
        {
            // 29603 plus 77 gives 29680, the next offset.
            return StringTable.Entries[896] ?? StringTable.qu(896, 29603, 77);
        }

        public static string LookupString897()
        {
            // 29680 plus 37 gives 29717, the next offset.
            return StringTable.Entries[897] ?? StringTable.qu(897, 29680, 37);
        }

        public static string LookupString898()
        {
            // 29717 plus 4 gives 29721, the next offset.
            return StringTable.Entries[898] ?? StringTable.qu(898, 29717, 4);
        }

        public static string LookupString899()
        {
            // 29721 plus 6 gives 29727, the next offset.
            return StringTable.Entries[899] ?? StringTable.qu(899, 29721, 6);
        }

        public static string LookupString900()
        {
            // 29727 plus 7 gives 29734, the next offset.
            return StringTable.Entries[900] ?? StringTable.qu(900, 29727, 7);
        }

        public static string LookupString901()
        {
            // 29734 plus 6 gives 29740, the next offset.
            return StringTable.Entries[901] ?? StringTable.qu(901, 29734, 6);
        }

        public static string LookupString902()
        {
            // 29740 plus 12 gives 29752, the next offset.
            return StringTable.Entries[902] ?? StringTable.qu(902, 29740, 12);
        }

        public static string LookupString903()
        {
            // 29752 plus 9 gives 29761, the next offset.
            return StringTable.Entries[903] ?? StringTable.qu(903, 29752, 9);
        }

        public static string LookupString904()
        {
            // 29761 plus 9 gives 29770, the next offset.
            return StringTable.Entries[904] ?? StringTable.qu(904, 29761, 9);
        }

        public static string LookupString905()
        {
            // 29770 plus 12 gives 29782, the next offset.
            return StringTable.Entries[905] ?? StringTable.qu(905, 29770, 12);
        }

        public static string LookupString906()
        {
            // 29782 plus 7 gives 29789, the next offset.
            return StringTable.Entries[906] ?? StringTable.qu(906, 29782, 7);
        }

        public static string LookupString907()
        {
            // 29789 plus 11 gives 29800, the next offset.
            return StringTable.Entries[907] ?? StringTable.qu(907, 29789, 11);
        }

        public static string LookupString908()
        {
            // 29800 plus 11 gives 29811, the next offset.
            return StringTable.Entries[908] ?? StringTable.qu(908, 29800, 11);
        }

        public static string LookupString909()
        {
            // 29811 plus 9 gives 29820, the next offset.
            return StringTable.Entries[909] ?? StringTable.qu(909, 29811, 9);
        }

        public static string LookupString910()
        {
            // 29820 plus 11 gives 29831, the next offset.
            return StringTable.Entries[910] ?? StringTable.qu(910, 29820, 11);
        }

        public static string LookupString911()
        {
            // 29831 plus 7 gives 29838, the next offset.
            return StringTable.Entries[911] ?? StringTable.qu(911, 29831, 7);
        }

        public static string LookupString912()
        {
            // A length of 2 still takes its own offset: 29838 plus 2 gives 29840 for entry 913.
            return StringTable.Entries[912] ?? StringTable.qu(912, 29838, 2);
        }

        public static string LookupString913()
        {
            // 29840 plus 33 gives 29873, the next offset.
            return StringTable.Entries[913] ?? StringTable.qu(913, 29840, 33);
        }

        public static string LookupString914()
        {
            // 29873 plus 39 gives 29912, the next offset.
            return StringTable.Entries[914] ?? StringTable.qu(914, 29873, 39);
        }

        public static string LookupString915()
        {
            // 29912 plus 27 gives 29939, the next offset.
            return StringTable.Entries[915] ?? StringTable.qu(915, 29912, 27);
        }

        public static string LookupString916()
        {
            // 29939 plus 15 gives 29954, the next offset.
            return StringTable.Entries[916] ?? StringTable.qu(916, 29939, 15);
        }

        public static string LookupString917()
        {
            // 29954 plus 14 gives 29968, the next offset.
            return StringTable.Entries[917] ?? StringTable.qu(917, 29954, 14);
        }

        public static string LookupString918()
        {
            // 29968 plus 4 gives 29972, the next offset.
            return StringTable.Entries[918] ?? StringTable.qu(918, 29968, 4);
        }

        public static string LookupString919()
        {
            // 29972 plus 19 gives 29991, the next offset.
            return StringTable.Entries[919] ?? StringTable.qu(919, 29972, 19);
        }

        public static string LookupString920()
        {
            // 29991 plus 10 gives 30001, the next offset.
            return StringTable.Entries[920] ?? StringTable.qu(920, 29991, 10);
        }

        public static string LookupString921()
        {
            // 30001 plus 23 gives 30024, the next offset.
            return StringTable.Entries[921] ?? StringTable.qu(921, 30001, 23);
        }

        public static string LookupString922()
        {
            // 30024 plus 11 gives 30035, the next offset.
            return StringTable.Entries[922] ?? StringTable.qu(922, 30024, 11);
        }

        public static string LookupString923()
        {
            // 30035 plus 6 gives 30041, the next offset.
            return StringTable.Entries[923] ?? StringTable.qu(923, 30035, 6);
        }

        public static string LookupString924()
        {
            // 30041 plus 38 gives 30079, the next offset.
            return StringTable.Entries[924] ?? StringTable.qu(924, 30041, 38);
        }

        public static string LookupString925()
        {
            // 30079 plus 25 gives 30104, the next offset.
            return StringTable.Entries[925] ?? StringTable.qu(925, 30079, 25);
        }

        public static string LookupString926()
        {
            // 30104 plus 8 gives 30112, the next offset.
            return StringTable.Entries[926] ?? StringTable.qu(926, 30104, 8);
        }

        public static string LookupString927()
        {
            // 30112 plus 106 gives 30218, the next offset.
            return StringTable.Entries[927] ?? StringTable.qu(927, 30112, 106);
        }

        public static string LookupString928()
        {
            // 30218 plus 32 gives 30250, the next offset.
            return StringTable.Entries[928] ?? StringTable.qu(928, 30218, 32);
        }

        public static string LookupString929()
        {
            // 30250 plus 43 gives 30293, the next offset.
            return StringTable.Entries[929] ?? StringTable.qu(929, 30250, 43);
        }

        public static string LookupString930()
        {
            // 30293 plus 17 gives 30310, the next offset.
            return StringTable.Entries[930] ?? StringTable.qu(930, 30293, 17);
        }

        public static string LookupString931()
        {
            // 30310 plus 41 gives 30351, the next offset.
            return StringTable.Entries[931] ?? StringTable.qu(931, 30310, 41);
        }

        public static string LookupString932()
        {
            // 30351 plus 36 gives 30387, the next offset.
            return StringTable.Entries[932] ?? StringTable.qu(932, 30351, 36);
        }

        public static string LookupString933()
        {
            // 30387 plus 31 gives 30418, the next offset.
            return StringTable.Entries[933] ?? StringTable.qu(933, 30387, 31);
        }

        public static string LookupString934()
        {
            // 30418 plus 39 gives 30457, the next offset.
            return StringTable.Entries[934] ?? StringTable.qu(934, 30418, 39);
        }

        public static string LookupString935()
        {
            // 30457 plus 43 gives 30500, the next offset.
            return StringTable.Entries[935] ?? StringTable.qu(935, 30457, 43);
        }

        public static string LookupString936()
        {
            // 30500 plus 32 gives 30532, the next offset.
            return StringTable.Entries[936] ?? StringTable.qu(936, 30500, 32);
        }

        public static string LookupString937()
        {
            // 30532 plus 33 gives 30565, the next offset.
            return StringTable.Entries[937] ?? StringTable.qu(937, 30532, 33);
        }

        public static string LookupString938()
        {
            // 30565 plus 32 gives 30597, the next offset.
            return StringTable.Entries[938] ?? StringTable.qu(938, 30565, 32);
        }

        public static string LookupString939()
        {
            // 30597 plus 17 gives 30614, the next offset.
            return StringTable.Entries[939] ?? StringTable.qu(939, 30597, 17);
        }

        public static string LookupString940()
        {
            // 30614 plus 42 gives 30656, the next offset.
            return StringTable.Entries[940] ?? StringTable.qu(940, 30614, 42);
        }

        public static string LookupString941()
        {
            // 30656 plus 47 gives 30703, the next offset.
            return StringTable.Entries[941] ?? StringTable.qu(941, 30656, 47);
        }

        public static string LookupString942()
        {
            // 30703 plus 31 gives 30734, the next offset.
            return StringTable.Entries[942] ?? StringTable.qu(942, 30703, 31);
        }

        public static string LookupString943()
        {
            // 30734 plus 65 gives 30799, the next offset.
            return StringTable.Entries[943] ?? StringTable.qu(943, 30734, 65);
        }

        public static string LookupString944()
        {
            // 30799 plus 37 gives 30836, the next offset.
            return StringTable.Entries[944] ?? StringTable.qu(944, 30799, 37);
        }

        public static string LookupString945()
        {
            // 30836 plus 30 gives 30866, the next offset.
            return StringTable.Entries[945] ?? StringTable.qu(945, 30836, 30);
        }

        public static string LookupString946()
        {
            // 30866 plus 33 gives 30899, the next offset.
            return StringTable.Entries[946] ?? StringTable.qu(946, 30866, 33);
        }

        public static string LookupString947()
        {
            // 30899 plus 46 gives 30945, the next offset.
            return StringTable.Entries[947] ?? StringTable.qu(947, 30899, 46);
        }

        public static string LookupString948()
        {
            // 30945 plus 18 gives 30963, the next offset.
            return StringTable.Entries[948] ?? StringTable.qu(948, 30945, 18);
        }

        public static string LookupString949()
        {
            // 30963 plus 71 gives 31034, the next offset.
            return StringTable.Entries[949] ?? StringTable.qu(949, 30963, 71);
        }

        public static string LookupString950()
        {
            // 31034 plus 28 gives 31062, the next offset.
            return StringTable.Entries[950] ?? StringTable.qu(950, 31034, 28);
        }

        public static string LookupString951()
        {
            // 31062 plus 4 gives 31066, the next offset.
            return StringTable.Entries[951] ?? StringTable.qu(951, 31062, 4);
        }

        public static string LookupString952()
        {
            // 31066 plus 16 gives 31082, the next offset.
            return StringTable.Entries[952] ?? StringTable.qu(952, 31066, 16);
        }

        public static string LookupString953()
        {
            // 31082 plus 18 gives 31100, the next offset.
            return StringTable.Entries[953] ?? StringTable.qu(953, 31082, 18);
        }

        public static string LookupString954()
        {
            // 31100 plus 9 gives 31109, the next offset.
            return StringTable.Entries[954] ?? StringTable.qu(954, 31100, 9);
        }

        public static string LookupString955()
        {
            // 31109 plus 47 gives 31156, the next offset.
            return StringTable.Entries[955] ?? StringTable.qu(955, 31109, 47);
        }

        public static string LookupString956()
        {
            // 31156 plus 36 gives 31192, the next offset.
            return StringTable.Entries[956] ?? StringTable.qu(956, 31156, 36);
        }

        public static string LookupString957()
        {
            // 31192 plus 44 gives 31236, the next offset.
            return StringTable.Entries[957] ?? StringTable.qu(957, 31192, 44);
        }

        public static string LookupString958()
        {
            // 31236 plus 28 gives 31264, the next offset.
            return StringTable.Entries[958] ?? StringTable.qu(958, 31236, 28);
        }

        public static string LookupString959()
        {
            // 31264 plus 15 gives 31279, the next offset.
            return StringTable.Entries[959] ?? StringTable.qu(959, 31264, 15);
        }

        public static string LookupString960()
        {
            // 31279 plus 15 gives 31294, the next offset.
            return StringTable.Entries[960] ?? StringTable.qu(960, 31279, 15);
        }

        public static string LookupString961()
        {
            // 31294 plus 17 gives 31311, the next offset.
            return StringTable.Entries[961] ?? StringTable.qu(961, 31294, 17);
        }

        public static string LookupString962()
        {
            // 31311 plus 13 gives 31324, the next offset.
            return StringTable.Entries[962] ?? StringTable.qu(962, 31311, 13);
        }

        public static string LookupString963()
        {
            // 31324 plus 21 gives 31345, the next offset.
            return StringTable.Entries[963] ?? StringTable.qu(963, 31324, 21);
        }

        public static string LookupString964()
        {
            // This length-1 range is one of the two shortest in the file: 31345 plus 1 gives 31346
            // for entry 965.
            return StringTable.Entries[964] ?? StringTable.qu(964, 31345, 1);
        }

        public static string LookupString965()
        {
            // 31346 plus 29 gives 31375, the next offset.
            return StringTable.Entries[965] ?? StringTable.qu(965, 31346, 29);
        }

        public static string LookupString966()
        {
            // 31375 plus 22 gives 31397, the next offset.
            return StringTable.Entries[966] ?? StringTable.qu(966, 31375, 22);
        }

        public static string LookupString967()
        {
            // 31397 plus 17 gives 31414, the next offset.
            return StringTable.Entries[967] ?? StringTable.qu(967, 31397, 17);
        }

        public static string LookupString968()
        {
            // 31414 plus 34 gives 31448, the next offset.
            return StringTable.Entries[968] ?? StringTable.qu(968, 31414, 34);
        }

        public static string LookupString969()
        {
            // 31448 plus 6 gives 31454, the next offset.
            return StringTable.Entries[969] ?? StringTable.qu(969, 31448, 6);
        }

        public static string LookupString970()
        {
            // 31454 plus 41 gives 31495, the next offset.
            return StringTable.Entries[970] ?? StringTable.qu(970, 31454, 41);
        }

        public static string LookupString971()
        {
            // 31495 plus 15 gives 31510, the next offset.
            return StringTable.Entries[971] ?? StringTable.qu(971, 31495, 15);
        }

        public static string LookupString972()
        {
            // 31510 plus 38 gives 31548, the next offset.
            return StringTable.Entries[972] ?? StringTable.qu(972, 31510, 38);
        }

        public static string LookupString973()
        {
            // 31548 plus 39 gives 31587, the next offset.
            return StringTable.Entries[973] ?? StringTable.qu(973, 31548, 39);
        }

        public static string LookupString974()
        {
            // 31587 plus 22 gives 31609, the next offset.
            return StringTable.Entries[974] ?? StringTable.qu(974, 31587, 22);
        }

        public static string LookupString975()
        {
            // 31609 plus 91 gives 31700, the next offset.
            return StringTable.Entries[975] ?? StringTable.qu(975, 31609, 91);
        }

        public static string LookupString976()
        {
            // 31700 plus 48 gives 31748, the next offset.
            return StringTable.Entries[976] ?? StringTable.qu(976, 31700, 48);
        }

        public static string LookupString977()
        {
            // 31748 plus 65 gives 31813, the next offset.
            return StringTable.Entries[977] ?? StringTable.qu(977, 31748, 65);
        }

        public static string LookupString978()
        {
            // 31813 plus 12 gives 31825, the next offset.
            return StringTable.Entries[978] ?? StringTable.qu(978, 31813, 12);
        }

        public static string LookupString979()
        {
            // 31825 plus 18 gives 31843, the next offset.
            return StringTable.Entries[979] ?? StringTable.qu(979, 31825, 18);
        }

        public static string LookupString980()
        {
            // 31843 plus 22 gives 31865, the next offset.
            return StringTable.Entries[980] ?? StringTable.qu(980, 31843, 22);
        }

        public static string LookupString981()
        {
            // 31865 plus 13 gives 31878, the next offset.
            return StringTable.Entries[981] ?? StringTable.qu(981, 31865, 13);
        }

        public static string LookupString982()
        {
            // 31878 plus 20 gives 31898, the next offset.
            return StringTable.Entries[982] ?? StringTable.qu(982, 31878, 20);
        }

        public static string LookupString983()
        {
            // 31898 plus 46 gives 31944, the next offset.
            return StringTable.Entries[983] ?? StringTable.qu(983, 31898, 46);
        }

        public static string LookupString984()
        {
            // 31944 plus 43 gives 31987, the next offset.
            return StringTable.Entries[984] ?? StringTable.qu(984, 31944, 43);
        }

        public static string LookupString985()
        {
            // 31987 plus 50 gives 32037, the next offset.
            return StringTable.Entries[985] ?? StringTable.qu(985, 31987, 50);
        }

        public static string LookupString986()
        {
            // 32037 plus 28 gives 32065, the next offset.
            return StringTable.Entries[986] ?? StringTable.qu(986, 32037, 28);
        }

        public static string LookupString987()
        {
            // 32065 plus 29 gives 32094, the next offset.
            return StringTable.Entries[987] ?? StringTable.qu(987, 32065, 29);
        }

        public static string LookupString988()
        {
            // 32094 plus 84 gives 32178, the next offset.
            return StringTable.Entries[988] ?? StringTable.qu(988, 32094, 84);
        }

        public static string LookupString989()
        {
            // 32178 plus 9 gives 32187, the next offset.
            return StringTable.Entries[989] ?? StringTable.qu(989, 32178, 9);
        }

        public static string LookupString990()
        {
            // 32187 plus 12 gives 32199, the next offset.
            return StringTable.Entries[990] ?? StringTable.qu(990, 32187, 12);
        }

        public static string LookupString991()
        {
            // 32199 plus 12 gives 32211, the next offset.
            return StringTable.Entries[991] ?? StringTable.qu(991, 32199, 12);
        }

        public static string LookupString992()
        {
            // 32211 plus 39 gives 32250, the next offset.
            return StringTable.Entries[992] ?? StringTable.qu(992, 32211, 39);
        }

        public static string LookupString993()
        {
            // 32250 plus 57 gives 32307, the next offset.
            return StringTable.Entries[993] ?? StringTable.qu(993, 32250, 57);
        }

        public static string LookupString994()
        {
            // 32307 plus 74 gives 32381, the next offset.
            return StringTable.Entries[994] ?? StringTable.qu(994, 32307, 74);
        }

        public static string LookupString995()
        {
            // 32381 plus 74 gives 32455, the next offset.
            return StringTable.Entries[995] ?? StringTable.qu(995, 32381, 74);
        }

        public static string LookupString996()
        {
            // 32455 plus 36 gives 32491, the next offset.
            return StringTable.Entries[996] ?? StringTable.qu(996, 32455, 36);
        }

        public static string LookupString997()
        {
            // 32491 plus 25 gives 32516, the next offset.
            return StringTable.Entries[997] ?? StringTable.qu(997, 32491, 25);
        }

        public static string LookupString998()
        {
            // 32516 plus 56 gives 32572, the next offset.
            return StringTable.Entries[998] ?? StringTable.qu(998, 32516, 56);
        }

        public static string LookupString999()
        {
            // 32572 plus 74 gives 32646, the next offset.
            return StringTable.Entries[999] ?? StringTable.qu(999, 32572, 74);
        }

        public static string LookupString1000()
        {
            // 32646 plus 22 gives 32668, the next offset.
            return StringTable.Entries[1000] ?? StringTable.qu(1000, 32646, 22);
        }

        public static string LookupString1001()
        {
            // 32668 plus 68 gives 32736, the next offset.
            return StringTable.Entries[1001] ?? StringTable.qu(1001, 32668, 68);
        }

        public static string LookupString1002()
        {
            // 32736 plus 29 gives 32765, the next offset.
            return StringTable.Entries[1002] ?? StringTable.qu(1002, 32736, 29);
        }

        public static string LookupString1003()
        {
            // 32765 plus 3 gives 32768, the next offset.
            return StringTable.Entries[1003] ?? StringTable.qu(1003, 32765, 3);
        }

        public static string LookupString1004()
        {
            // 32768 plus 7 gives 32775, the next offset.
            return StringTable.Entries[1004] ?? StringTable.qu(1004, 32768, 7);
        }

        public static string LookupString1005()
        {
            // 32775 plus 33 gives 32808, the next offset.
            return StringTable.Entries[1005] ?? StringTable.qu(1005, 32775, 33);
        }

        public static string LookupString1006()
        {
            // 32808 plus 31 gives 32839, the next offset.
            return StringTable.Entries[1006] ?? StringTable.qu(1006, 32808, 31);
        }

        public static string LookupString1007()
        {
            // 32839 plus 41 gives 32880, the next offset.
            return StringTable.Entries[1007] ?? StringTable.qu(1007, 32839, 41);
        }

        public static string LookupString1008()
        {
            // 32880 plus 46 gives 32926, the next offset.
            return StringTable.Entries[1008] ?? StringTable.qu(1008, 32880, 46);
        }

        public static string LookupString1009()
        {
            // 32926 plus 27 gives 32953, the next offset.
            return StringTable.Entries[1009] ?? StringTable.qu(1009, 32926, 27);
        }

        public static string LookupString1010()
        {
            // 32953 plus 32 gives 32985, the next offset.
            return StringTable.Entries[1010] ?? StringTable.qu(1010, 32953, 32);
        }

        public static string LookupString1011()
        {
            // 32985 plus 107 gives 33092, the next offset.
            return StringTable.Entries[1011] ?? StringTable.qu(1011, 32985, 107);
        }

        public static string LookupString1012()
        {
            // 33092 plus 24 gives 33116, the next offset.
            return StringTable.Entries[1012] ?? StringTable.qu(1012, 33092, 24);
        }

        public static string LookupString1013()
        {
            // 33116 plus 2 gives 33118, the next offset.
            return StringTable.Entries[1013] ?? StringTable.qu(1013, 33116, 2);
        }

        public static string LookupString1014()
        {
            // 33118 plus 36 gives 33154, the next offset.
            return StringTable.Entries[1014] ?? StringTable.qu(1014, 33118, 36);
        }

        public static string LookupString1015()
        {
            // 33154 plus 2 gives 33156, the next offset.
            return StringTable.Entries[1015] ?? StringTable.qu(1015, 33154, 2);
        }

        public static string LookupString1016()
        {
            // 33156 plus 5 gives 33161, the next offset.
            return StringTable.Entries[1016] ?? StringTable.qu(1016, 33156, 5);
        }

        public static string LookupString1017()
        {
            // 33161 plus 31 gives 33192, the next offset.
            return StringTable.Entries[1017] ?? StringTable.qu(1017, 33161, 31);
        }

        public static string LookupString1018()
        {
            // 33192 plus 16 gives 33208, the next offset.
            return StringTable.Entries[1018] ?? StringTable.qu(1018, 33192, 16);
        }

        public static string LookupString1019()
        {
            // 33208 plus 38 gives 33246, the next offset.
            return StringTable.Entries[1019] ?? StringTable.qu(1019, 33208, 38);
        }

        public static string LookupString1020()
        {
            // 33246 plus 13 gives 33259, the next offset.
            return StringTable.Entries[1020] ?? StringTable.qu(1020, 33246, 13);
        }

        public static string LookupString1021()
        {
            // 33259 plus 9 gives 33268, the next offset.
            return StringTable.Entries[1021] ?? StringTable.qu(1021, 33259, 9);
        }

        public static string LookupString1022()
        {
            // 33268 plus 11 gives 33279, the next offset.
            return StringTable.Entries[1022] ?? StringTable.qu(1022, 33268, 11);
        }

        public static string LookupString1023()
        {
            // 33279 plus 20 gives 33299, the next offset.
            return StringTable.Entries[1023] ?? StringTable.qu(1023, 33279, 20);
        }

        public static string LookupString1024()
        {
            // 33299 plus 11 gives 33310, the next offset.
            return StringTable.Entries[1024] ?? StringTable.qu(1024, 33299, 11);
        }

        public static string LookupString1025()
        {
            // 33310 plus 14 gives 33324, the next offset.
            return StringTable.Entries[1025] ?? StringTable.qu(1025, 33310, 14);
        }

        public static string LookupString1026()
        {
            // 33324 plus 17 gives 33341, the next offset.
            return StringTable.Entries[1026] ?? StringTable.qu(1026, 33324, 17);
        }

        public static string LookupString1027()
        {
            // 33341 plus 31 gives 33372, the next offset.
            return StringTable.Entries[1027] ?? StringTable.qu(1027, 33341, 31);
        }

        public static string LookupString1028()
        {
            // 33372 plus 23 gives 33395, the next offset.
            return StringTable.Entries[1028] ?? StringTable.qu(1028, 33372, 23);
        }

        public static string LookupString1029()
        {
            // 33395 plus 21 gives 33416, the next offset.
            return StringTable.Entries[1029] ?? StringTable.qu(1029, 33395, 21);
        }

        public static string LookupString1030()
        {
            // 33416 plus 20 gives 33436, the next offset.
            return StringTable.Entries[1030] ?? StringTable.qu(1030, 33416, 20);
        }

        public static string LookupString1031()
        {
            // 33436 plus 46 gives 33482, the next offset.
            return StringTable.Entries[1031] ?? StringTable.qu(1031, 33436, 46);
        }

        public static string LookupString1032()
        {
            // This is the other length-1 range: 33482 plus 1 gives 33483 for entry 1033.
            return StringTable.Entries[1032] ?? StringTable.qu(1032, 33482, 1);
        }

        public static string LookupString1033()
        {
            // 33483 plus 38 gives 33521, the next offset.
            return StringTable.Entries[1033] ?? StringTable.qu(1033, 33483, 38);
        }

        public static string LookupString1034()
        {
            // 33521 plus 34 gives 33555, the next offset.
            return StringTable.Entries[1034] ?? StringTable.qu(1034, 33521, 34);
        }

        public static string LookupString1035()
        {
            // 33555 plus 15 gives 33570, the next offset.
            return StringTable.Entries[1035] ?? StringTable.qu(1035, 33555, 15);
        }

        public static string LookupString1036()
        {
            // 33570 plus 15 gives 33585, the next offset.
            return StringTable.Entries[1036] ?? StringTable.qu(1036, 33570, 15);
        }

        public static string LookupString1037()
        {
            // 33585 plus 13 gives 33598, the next offset.
            return StringTable.Entries[1037] ?? StringTable.qu(1037, 33585, 13);
        }

        public static string LookupString1038()
        {
            // 33598 plus 10 gives 33608, the next offset.
            return StringTable.Entries[1038] ?? StringTable.qu(1038, 33598, 10);
        }

        public static string LookupString1039()
        {
            // 33608 plus 40 gives 33648, the next offset.
            return StringTable.Entries[1039] ?? StringTable.qu(1039, 33608, 40);
        }

        public static string LookupString1040()
        {
            // 33648 plus 29 gives 33677, the next offset.
            return StringTable.Entries[1040] ?? StringTable.qu(1040, 33648, 29);
        }

        public static string LookupString1041()
        {
            // 33677 plus 6 gives 33683, the next offset.
            return StringTable.Entries[1041] ?? StringTable.qu(1041, 33677, 6);
        }

        public static string LookupString1042()
        {
            // 33683 plus 24 gives 33707, the next offset.
            return StringTable.Entries[1042] ?? StringTable.qu(1042, 33683, 24);
        }

        public static string LookupString1043()
        {
            // 33707 plus 44 gives 33751, the next offset.
            return StringTable.Entries[1043] ?? StringTable.qu(1043, 33707, 44);
        }

        public static string LookupString1044()
        {
            // 33751 plus 53 gives 33804, the next offset.
            return StringTable.Entries[1044] ?? StringTable.qu(1044, 33751, 53);
        }

        public static string LookupString1045()
        {
            // 33804 plus 16 gives 33820, the next offset.
            return StringTable.Entries[1045] ?? StringTable.qu(1045, 33804, 16);
        }

        public static string LookupString1046()
        {
            // 33820 plus 32 gives 33852, the next offset.
            return StringTable.Entries[1046] ?? StringTable.qu(1046, 33820, 32);
        }

        public static string LookupString1047()
        {
            // 33852 plus 17 gives 33869, the next offset.
            return StringTable.Entries[1047] ?? StringTable.qu(1047, 33852, 17);
        }

        public static string LookupString1048()
        {
            // 33869 plus 5 gives 33874, the next offset.
            return StringTable.Entries[1048] ?? StringTable.qu(1048, 33869, 5);
        }

        public static string LookupString1049()
        {
            // 33874 plus 13 gives 33887, the next offset.
            return StringTable.Entries[1049] ?? StringTable.qu(1049, 33874, 13);
        }

        public static string LookupString1050()
        {
            // 33887 plus 26 gives 33913, the next offset.
            return StringTable.Entries[1050] ?? StringTable.qu(1050, 33887, 26);
        }

        public static string LookupString1051()
        {
            // 33913 plus 50 gives 33963, the next offset.
            return StringTable.Entries[1051] ?? StringTable.qu(1051, 33913, 50);
        }

        public static string LookupString1052()
        {
            // 33963 plus 16 gives 33979, the next offset.
            return StringTable.Entries[1052] ?? StringTable.qu(1052, 33963, 16);
        }

        public static string LookupString1053()
        {
            // 33979 plus 23 gives 34002, the next offset.
            return StringTable.Entries[1053] ?? StringTable.qu(1053, 33979, 23);
        }

        public static string LookupString1054()
        {
            // 34002 plus 26 gives 34028, the next offset.
            return StringTable.Entries[1054] ?? StringTable.qu(1054, 34002, 26);
        }

        public static string LookupString1055()
        {
            // 34028 plus 26 gives 34054, the next offset.
            return StringTable.Entries[1055] ?? StringTable.qu(1055, 34028, 26);
        }

        public static string LookupString1056()
        {
            // 34054 plus 28 gives 34082, the next offset.
            return StringTable.Entries[1056] ?? StringTable.qu(1056, 34054, 28);
        }

        public static string LookupString1057()
        {
            // 34082 plus 20 gives 34102, the next offset.
            return StringTable.Entries[1057] ?? StringTable.qu(1057, 34082, 20);
        }

        public static string LookupString1058()
        {
            // 34102 plus 9 gives 34111, the next offset.
            return StringTable.Entries[1058] ?? StringTable.qu(1058, 34102, 9);
        }

        public static string LookupString1059()
        {
            // 34111 plus 9 gives 34120, the next offset.
            return StringTable.Entries[1059] ?? StringTable.qu(1059, 34111, 9);
        }

        public static string LookupString1060()
        {
            // 34120 plus 42 gives 34162, the next offset.
            return StringTable.Entries[1060] ?? StringTable.qu(1060, 34120, 42);
        }

        public static string LookupString1061()
        {
            // 34162 plus 25 gives 34187, the next offset.
            return StringTable.Entries[1061] ?? StringTable.qu(1061, 34162, 25);
        }

        public static string LookupString1062()
        {
            // 34187 plus 43 gives 34230, the next offset.
            return StringTable.Entries[1062] ?? StringTable.qu(1062, 34187, 43);
        }

        public static string LookupString1063()
        {
            // 34230 plus 23 gives 34253, the next offset.
            return StringTable.Entries[1063] ?? StringTable.qu(1063, 34230, 23);
        }

        public static string LookupString1064()
        {
            // 34253 plus 30 gives 34283, the next offset.
            return StringTable.Entries[1064] ?? StringTable.qu(1064, 34253, 30);
        }

        public static string LookupString1065()
        {
            // 34283 plus 39 gives 34322, the next offset.
            return StringTable.Entries[1065] ?? StringTable.qu(1065, 34283, 39);
        }

        public static string LookupString1066()
        {
            // 34322 plus 43 gives 34365, the next offset.
            return StringTable.Entries[1066] ?? StringTable.qu(1066, 34322, 43);
        }

        public static string LookupString1067()
        {
            // 34365 plus 17 gives 34382, the next offset.
            return StringTable.Entries[1067] ?? StringTable.qu(1067, 34365, 17);
        }

        public static string LookupString1068()
        {
            // 34382 plus 99 gives 34481, the next offset.
            return StringTable.Entries[1068] ?? StringTable.qu(1068, 34382, 99);
        }

        public static string LookupString1069()
        {
            // 34481 plus 48 gives 34529, the next offset.
            return StringTable.Entries[1069] ?? StringTable.qu(1069, 34481, 48);
        }

        public static string LookupString1070()
        {
            // 34529 plus 53 gives 34582, the next offset.
            return StringTable.Entries[1070] ?? StringTable.qu(1070, 34529, 53);
        }

        public static string LookupString1071()
        {
            // 34582 plus 25 gives 34607, the next offset.
            return StringTable.Entries[1071] ?? StringTable.qu(1071, 34582, 25);
        }

        public static string LookupString1072()
        {
            // 34607 plus 13 gives 34620, the next offset.
            return StringTable.Entries[1072] ?? StringTable.qu(1072, 34607, 13);
        }

        public static string LookupString1073()
        {
            // 34620 plus 16 gives 34636, the next offset.
            return StringTable.Entries[1073] ?? StringTable.qu(1073, 34620, 16);
        }

        public static string LookupString1074()
        {
            // 34636 plus 72 gives 34708, the next offset.
            return StringTable.Entries[1074] ?? StringTable.qu(1074, 34636, 72);
        }

        public static string LookupString1075()
        {
            // 34708 plus 33 gives 34741, the next offset.
            return StringTable.Entries[1075] ?? StringTable.qu(1075, 34708, 33);
        }

        public static string LookupString1076()
        {
            // 34741 plus 69 gives 34810, the next offset.
            return StringTable.Entries[1076] ?? StringTable.qu(1076, 34741, 69);
        }

        public static string LookupString1077()
        {
            // 34810 plus 45 gives 34855, the next offset.
            return StringTable.Entries[1077] ?? StringTable.qu(1077, 34810, 45);
        }

        public static string LookupString1078()
        {
            // 34855 plus 64 gives 34919, the next offset.
            return StringTable.Entries[1078] ?? StringTable.qu(1078, 34855, 64);
        }

        public static string LookupString1079()
        {
            // 34919 plus 34 gives 34953, the next offset.
            return StringTable.Entries[1079] ?? StringTable.qu(1079, 34919, 34);
        }

        public static string LookupString1080()
        {
            // 34953 plus 50 gives 35003, the next offset.
            return StringTable.Entries[1080] ?? StringTable.qu(1080, 34953, 50);
        }

        public static string LookupString1081()
        {
            // 35003 plus 25 gives 35028, the next offset.
            return StringTable.Entries[1081] ?? StringTable.qu(1081, 35003, 25);
        }

        public static string LookupString1082()
        {
            // 35028 plus 61 gives 35089, the next offset.
            return StringTable.Entries[1082] ?? StringTable.qu(1082, 35028, 61);
        }

        public static string LookupString1083()
        {
            // 35089 plus 41 gives 35130, the next offset.
            return StringTable.Entries[1083] ?? StringTable.qu(1083, 35089, 41);
        }

        public static string LookupString1084()
        {
            // 35130 plus 39 gives 35169, the next offset.
            return StringTable.Entries[1084] ?? StringTable.qu(1084, 35130, 39);
        }

        public static string LookupString1085()
        {
            // 35169 plus 60 gives 35229, the next offset.
            return StringTable.Entries[1085] ?? StringTable.qu(1085, 35169, 60);
        }

        public static string LookupString1086()
        {
            // 35229 plus 39 gives 35268, the next offset.
            return StringTable.Entries[1086] ?? StringTable.qu(1086, 35229, 39);
        }

        public static string LookupString1087()
        {
            // 35268 plus 62 gives 35330, the next offset.
            return StringTable.Entries[1087] ?? StringTable.qu(1087, 35268, 62);
        }

        public static string LookupString1088()
        {
            // 35330 plus 82 gives 35412, the next offset.
            return StringTable.Entries[1088] ?? StringTable.qu(1088, 35330, 82);
        }

        public static string LookupString1089()
        {
            // 35412 plus 22 gives 35434, the next offset.
            return StringTable.Entries[1089] ?? StringTable.qu(1089, 35412, 22);
        }

        public static string LookupString1090()
        {
            // 35434 plus 20 gives 35454, the next offset.
            return StringTable.Entries[1090] ?? StringTable.qu(1090, 35434, 20);
        }

        public static string LookupString1091()
        {
            // 35454 plus 92 gives 35546, the next offset.
            return StringTable.Entries[1091] ?? StringTable.qu(1091, 35454, 92);
        }

        public static string LookupString1092()
        {
            // 35546 plus 44 gives 35590, the next offset.
            return StringTable.Entries[1092] ?? StringTable.qu(1092, 35546, 44);
        }

        public static string LookupString1093()
        {
            // 35590 plus 61 gives 35651, the next offset.
            return StringTable.Entries[1093] ?? StringTable.qu(1093, 35590, 61);
        }

        public static string LookupString1094()
        {
            // 35651 plus 31 gives 35682, the next offset.
            return StringTable.Entries[1094] ?? StringTable.qu(1094, 35651, 31);
        }

        public static string LookupString1095()
        {
            // 35682 plus 39 gives 35721, the next offset.
            return StringTable.Entries[1095] ?? StringTable.qu(1095, 35682, 39);
        }

        public static string LookupString1096()
        {
            // 35721 plus 72 gives 35793, the next offset.
            return StringTable.Entries[1096] ?? StringTable.qu(1096, 35721, 72);
        }

        public static string LookupString1097()
        {
            // 35793 plus 36 gives 35829, the next offset.
            return StringTable.Entries[1097] ?? StringTable.qu(1097, 35793, 36);
        }

        public static string LookupString1098()
        {
            // 35829 plus 54 gives 35883, the next offset.
            return StringTable.Entries[1098] ?? StringTable.qu(1098, 35829, 54);
        }

        public static string LookupString1099()
        {
            // 35883 plus 37 gives 35920, the next offset.
            return StringTable.Entries[1099] ?? StringTable.qu(1099, 35883, 37);
        }

        public static string LookupString1100()
        {
            // At 118, this is the second-longest range here: 35920 plus 118 gives 36038 for entry
            // 1101.
            return StringTable.Entries[1100] ?? StringTable.qu(1100, 35920, 118);
        }

        public static string LookupString1101()
        {
            // 36038 plus 30 gives 36068, the next offset.
            return StringTable.Entries[1101] ?? StringTable.qu(1101, 36038, 30);
        }

        public static string LookupString1102()
        {
            // 36068 plus 22 gives 36090, the next offset.
            return StringTable.Entries[1102] ?? StringTable.qu(1102, 36068, 22);
        }

        public static string LookupString1103()
        {
            // 36090 plus 35 gives 36125, the next offset.
            return StringTable.Entries[1103] ?? StringTable.qu(1103, 36090, 35);
        }

        public static string LookupString1104()
        {
            // 36125 plus 12 gives 36137, the next offset.
            return StringTable.Entries[1104] ?? StringTable.qu(1104, 36125, 12);
        }

        public static string LookupString1105()
        {
            // 36137 plus 29 gives 36166, the next offset.
            return StringTable.Entries[1105] ?? StringTable.qu(1105, 36137, 29);
        }

        public static string LookupString1106()
        {
            // 36166 plus 33 gives 36199, the next offset.
            return StringTable.Entries[1106] ?? StringTable.qu(1106, 36166, 33);
        }

        public static string LookupString1107()
        {
            // 36199 plus 24 gives 36223, the next offset.
            return StringTable.Entries[1107] ?? StringTable.qu(1107, 36199, 24);
        }

        public static string LookupString1108()
        {
            // 36223 plus 107 gives 36330, the next offset.
            return StringTable.Entries[1108] ?? StringTable.qu(1108, 36223, 107);
        }

        public static string LookupString1109()
        {
            // 36330 plus 98 gives 36428, the next offset.
            return StringTable.Entries[1109] ?? StringTable.qu(1109, 36330, 98);
        }

        public static string LookupString1110()
        {
            // 36428 plus 75 gives 36503, the next offset.
            return StringTable.Entries[1110] ?? StringTable.qu(1110, 36428, 75);
        }

        public static string LookupString1111()
        {
            // 36503 plus 10 gives 36513, the next offset.
            return StringTable.Entries[1111] ?? StringTable.qu(1111, 36503, 10);
        }

        public static string LookupString1112()
        {
            // 36513 plus 7 gives 36520, the next offset.
            return StringTable.Entries[1112] ?? StringTable.qu(1112, 36513, 7);
        }

        public static string LookupString1113()
        {
            // 36520 plus 14 gives 36534, the next offset.
            return StringTable.Entries[1113] ?? StringTable.qu(1113, 36520, 14);
        }

        public static string LookupString1114()
        {
            // 36534 plus 12 gives 36546, the next offset.
            return StringTable.Entries[1114] ?? StringTable.qu(1114, 36534, 12);
        }

        public static string LookupString1115()
        {
            // This is the last slot in this file: 36546 plus 93 gives 36639, the end of the final
            // range. An accessor for slot 1116 would continue from 36639.
            return StringTable.Entries[1115] ?? StringTable.qu(1115, 36546, 93);
        }
    }
}
