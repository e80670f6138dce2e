/*
 * Persists the game's progress and pricing in CPlayerPrefs under fixed string keys, with one
 * static getter/setter pair per value and a fallback value passed with every read. Plane prices
 * come in two series keyed by plane index: coin prices growing by a factor of 6 per index and ruby
 * prices doubling per index. The three one-way tutorial flags (merged, runned, returned) are set
 * from gameplay code, and the guide counts as finished from the returned flag alone. The
 * speed-boost check compares the current time with an action time stored through CUtils.
 */
using UnityEngine;

namespace Bravivio
{
    public class Utils
    {
        /// <summary>
        /// Coin price of the plane at index 0; every later index multiplies it by 6.
        /// </summary>
        public static int BASE_PRICE = 50;

        public static void SetNumOfPlaces(int number)
        {
            CPlayerPrefs.SetInt("num_of_places", number);
        }

        /// <summary>
        /// The fallback passed to CPlayerPrefs is 4 places.
        /// </summary>
        public static int GetNumOfPlaces()
        {
            return CPlayerPrefs.GetInt("num_of_places", 4);
        }

        /// <summary>
        /// Reads a stored override under "plane_price_&lt;index&gt;" and falls back to BASE_PRICE *
        /// 6^index. For example, index 0 gives 50, index 1 gives 300 and index 2 gives 1800. The
        /// log line shows the fallback formula, not the value that is returned.
        /// </summary>
        public static float GetPrice(int index)
        {
            Debug.Log("GetPrice: " + BASE_PRICE * Mathf.Pow(6, index));
            return CPlayerPrefs.GetFloat("plane_price_" + index, BASE_PRICE * Mathf.Pow(6, index));
        }

        public static void SetPrice(int index, float newPrice)
        {
            CPlayerPrefs.SetFloat("plane_price_" + index, newPrice);
        }

        /// <summary>
        /// The fallback is 2^(index - 6), truncated to int. For example, index 8 gives 4 and index
        /// 9 gives 8.
        /// </summary>
        public static int GetPriceRuby(int index)
        {
            return CPlayerPrefs.GetInt("plane_price_ruby_" + index, (int)Mathf.Pow(2 , index - 6));
        }

        public static void SetPriceRuby(int index, int newPrice)
        {
            CPlayerPrefs.SetInt("plane_price_ruby_" + index, newPrice);
        }

        public static void SetCurrentPlaneIndex(int index)
        {
            CPlayerPrefs.SetInt("curr_plane_index", index);
        }

        public static int GetCurrentPlaneIndex()
        {
            return CPlayerPrefs.GetInt("curr_plane_index", 0);
        }

        public static void SetNumOfSlot(int number)
        {
            CPlayerPrefs.SetInt("num_of_slot", number);
        }

        /// <summary>
        /// The fallback passed is 2 slots.
        /// </summary>
        public static int GetNumOfSlot()
        {
            return CPlayerPrefs.GetInt("num_of_slot", 2);
        }

        public static void SetUnlockedPlaneLevel(int level)
        {
            CPlayerPrefs.SetInt("unlocked_plane", level);
        }

        /// <summary>
        /// Plane levels start at 1, so the fallback of 1 means only the first plane is unlocked.
        /// </summary>
        public static int GetUnlockedPlaneLevel()
        {
            return CPlayerPrefs.GetInt("unlocked_plane", 1);
        }

        public static void SetPlayerLevel(int level)
        {
            CPlayerPrefs.SetInt("player_level", level);
        }

        public static int GetPlayerLevel()
        {
            return CPlayerPrefs.GetInt("player_level", 1);
        }

        public static void SetPassLevelPoint(int point)
        {
            CPlayerPrefs.SetInt("pass_level_point", point);
        }

        /// <summary>
        /// The fallback passed is 10 points.
        /// </summary>
        public static int GetPassLevelPoint()
        {
            return CPlayerPrefs.GetInt("pass_level_point", 10);
        }

        public static void SetXPPoint(int point)
        {
            CPlayerPrefs.SetInt("e_point", point);
        }

        public static int GetXPPoint()
        {
            return CPlayerPrefs.GetInt("e_point", 0);
        }

        public static void SetUnlockedAirlineLevel(int level)
        {
            CPlayerPrefs.SetInt("unlocked_airline", level);
        }

        /// <summary>
        /// Airline levels are stored 1-based, and Plane.FinishRound subtracts 1 to index its
        /// multiplier table.
        /// </summary>
        public static int GetUnlockedAirlineLevel()
        {
            return CPlayerPrefs.GetInt("unlocked_airline", 1);
        }

        /// <summary>
        /// True only while the current time is strictly earlier than the time stored under the
        /// "speed_x2" action.
        /// </summary>
        public static bool IsSpeedX2()
        {
            return CUtils.GetCurrentTime() < CUtils.GetActionTime("speed_x2");
        }

        public static void SetBuyedPlane(int num)
        {
            CPlayerPrefs.SetInt("buyed_plane", num);
        }

        public static int GetBuyedPlane()
        {
            return CPlayerPrefs.GetInt("buyed_plane", 0);
        }

        /// <summary>
        /// This and the other two tutorial flags are one-way: each can only be set to true, and no
        /// method here clears it.
        /// </summary>
        public static void SetMergedPlane()
        {
            CPlayerPrefs.SetBool("merged_plane", true);
        }

        public static bool GetMergedPlane()
        {
            return CPlayerPrefs.GetBool("merged_plane", false);
        }

        public static void SetRunnedPlane()
        {
            CPlayerPrefs.SetBool("runned_plane", true);
        }

        public static bool GetRunnedPlane()
        {
            return CPlayerPrefs.GetBool("runned_plane", false);
        }

        public static void SetReturnedPlane()
        {
            CPlayerPrefs.SetBool("returned_plane", true);
        }

        public static bool GetReturnedPlane()
        {
            return CPlayerPrefs.GetBool("returned_plane", false);
        }

        /// <summary>
        /// Depends only on the returned-plane flag, so the merged and runned flags don't affect
        /// this result.
        /// </summary>
        public static bool IsGuideDone()
        {
            return GetReturnedPlane();
        }
    }
}
