/*
 * Holds the player's restaurant data for other screens as a singleton. SortData asks PlayerData to
 * refresh restaurant data, then copies seat, floor, cashier, limits and lists into fields in that
 * callback. It derives the InnerRestaurant description and then runs the caller's action. It also
 * starts a decoration catalogue refresh without waiting for it, so the All lists take whatever
 * PlayerData holds when the restaurant callback runs. The getters filter the cached lists into new
 * lists, and RemoveDecorationOnRestaurant moves a placed decoration back into the unused list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using TMPro;
using Newtonsoft.Json;
using Facebook.Unity;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class MyRestaurantDataLoader : UnitySingleton<MyRestaurantDataLoader>
{
    public int Seat_Num;
    public int MoneyLimit;
    public DecorationData CashMachine, Seat, FloorMaterial;
    public int RecipeCount;
    public List<RestaurantData> MyRestaurantList = new List<RestaurantData>();
    public List<DecorationData> UnusedDecorationList = new List<DecorationData>();
    public List<DecorationData> UnusedInnerDecorationList = new List<DecorationData>();
    public List<DecorationData> AllDecorationList = new List<DecorationData>();
    public List<DecorationData> AllInnerDecorationList = new List<DecorationData>();
    /// <summary>
    /// Seat count, chair, floor, cashier and money limit derived in SortData for the inner
    /// restaurant.
    /// </summary>
    public InnerRestaurant InnerRestaurantData = new InnerRestaurant();

    #region LoadData

    /// <summary>
    /// action runs only after PlayerData finishes its restaurant refresh, so callers should read
    /// these fields from inside it.
    /// </summary>
    public void SortData(Action action)
    {
        Action action1 = delegate () 
        {
            Debug.Log("開始讀取");
            //1.Inner
            Seat = UnitySingleton<PlayerData>.Instance.MyRestaurantData.Seat;
            FloorMaterial = UnitySingleton<PlayerData>.Instance.MyRestaurantData.Floor;
            Seat_Num = UnitySingleton<PlayerData>.Instance.MyRestaurantData.SeatCount;
            CashMachine = UnitySingleton<PlayerData>.Instance.MyRestaurantData.CashRegister;
            MoneyLimit = UnitySingleton<PlayerData>.Instance.MyRestaurantData.MoneySaveLimit;
            RecipeCount = UnitySingleton<PlayerData>.Instance.MyRestaurantData.RecipeCount;

            InnerRestaurantData.ChairCount = Seat_Num;
            // ChairType is the text before the first underscore, so "Chair01_Red" gives "Chair01".
            // An ID with no underscore makes IndexOf return -1 and Substring throw.
            int ChairIndex = Seat.DecorationID.IndexOf("_");
            InnerRestaurantData.ChairType = Seat.DecorationID.Substring(0, ChairIndex);
            InnerRestaurantData.FloorType = FloorMaterial.DecorationID;
            // Takes the first 8 characters, so a cashier ID shorter than 8 characters throws.
            InnerRestaurantData.CashierType = CashMachine.DecorationID.Substring(0, 8);
            InnerRestaurantData.MoneyLimit = MoneyLimit;

            //2.Restaurant
            MyRestaurantList = UnitySingleton<PlayerData>.Instance.MyRestaurantData.Restaurants;

            //3.OuterDecoration
            UnusedDecorationList = UnitySingleton<PlayerData>.Instance.MyRestaurantData.UnusedOuterDecorations;

            //4.InnerDecoration
            UnusedInnerDecorationList = UnitySingleton<PlayerData>.Instance.MyRestaurantData.UnusedInnerDecorations;

            //All 
            AllDecorationList = UnitySingleton<PlayerData>.Instance.AllDecorationData.OuterDecorations;
            AllInnerDecorationList = UnitySingleton<PlayerData>.Instance.AllDecorationData.InnerDecorations;
            Debug.Log("可購買物件種類:"+ AllDecorationList.Count);
            // action is optional, and null just skips the callback.
            if (action != null)
            {
                action.Invoke();
            }
        };

    

                // action1 is the callback, so everything in it waits for this refresh.
                UnitySingleton<PlayerData>.Instance.RefreshMyRestaurantDataAsync(action1);

            UnitySingleton<PlayerData>.Instance.RefreshAllDecorationDataAsync(null);


    }


    #endregion LoadData

    #region GetFunction

    /// <summary>
    /// Returns the last restaurant whose Index matches, or null when none matches.
    /// </summary>
    public RestaurantData GetRestaurantData_Index(int index)
    {
        RestaurantData data = null;
        var list = MyRestaurantList.Where(c => c.Index == index);
        foreach (var restaurant in list)
        {
            data = restaurant;
        }
        return data;
    }

    /// <summary>
    /// Matches unused outer decorations by DecorationID and returns them in a new list, so callers
    /// can change the list without touching the cache.
    /// </summary>
    public List<DecorationData> GetDecorationData_Type(string id)
    {
        List<DecorationData> list = new List<DecorationData>();
        var Result = UnusedDecorationList.Where(c => c.DecorationID == id);
        foreach (var item in Result)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Unused outer decorations whose Slot equals slotType.
    /// </summary>
    public List<DecorationData> GetDecorationData_SpaceType(int slotType)
    {
        List<DecorationData> list = new List<DecorationData>();
        var Result = UnusedDecorationList.Where(c => c.Slot == slotType);
        foreach (var item in Result)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Filters unused inner decorations by their Index field.
    /// </summary>
    public List<DecorationData> GetInnerDecoration_Type(int index)
    {
        List<DecorationData> list = new List<DecorationData>();
        var Result = UnusedInnerDecorationList.Where(c => c.Index == index);
        foreach (var item in Result)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Filters unused inner decorations by Slot.
    /// </summary>
    public List<DecorationData> GetInnerDecoration_SpaceType(int index)
    {
        List<DecorationData> list = new List<DecorationData>();
        var Result = UnusedInnerDecorationList.Where(c => c.Slot == index);
        foreach (var item in Result)
        {
            list.Add(item);
        }
        return list;
    }

    /// <summary>
    /// Searches the full outer catalogue rather than the player's unused items.
    /// </summary>
    public List<DecorationData> GetDecorationDataFromAll_SlotType(int slotType)
    {
        List<DecorationData> list = new List<DecorationData>();
        var Result = AllDecorationList.Where(c => c.Slot == slotType);
       
        foreach (var item in Result)
        {
            list.Add(item);
        }
        return list;
    }

    #endregion GetFunction

    #region ModifyData

    /// <summary>
    /// The decoration is added to the unused list before its slot entry is removed, because it can
    /// no longer be read once removed. An unknown restaurantIndex makes the lookup return null and
    /// fails on access.
    /// </summary>
    public void RemoveDecorationOnRestaurant(int restaurantIndex,int decorationSpace)
    {
        UnusedDecorationList.Add(GetRestaurantData_Index(restaurantIndex).Dic_PositionItem[decorationSpace]);
        GetRestaurantData_Index(restaurantIndex).Dic_PositionItem.Remove(decorationSpace);
    }


    #endregion ModifyData
}
