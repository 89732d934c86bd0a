/*
 * A debug check of VIP meal info: on start it logs in through BearClient with a debug login
 * request, then requests the VIP meal data and, one frame later, logs its level and amount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Resource.Common.Script.DataAccess.BearClient;

public class GetStoreVIPInfo : MonoBehaviour
{
    // Use this for initialization
    private IEnumerator Start()
    {
        DebugLoginRequest debugLoginRequest = new DebugLoginRequest();
        debugLoginRequest.ThirdpartyID = "000000000000000";
        // The POST calls return their responses directly, so the VIP request is sent only after
        // the login call has returned.
        DebugLoginResponse createRoleResponse = BearClient.POST<DebugLoginRequest, DebugLoginResponse>(debugLoginRequest);
        GetVIPMealRequest getVIPMealRequest = new GetVIPMealRequest(); 
        GetVIPMealResponse getVIPMealResponse = BearClient.POST<GetVIPMealRequest, GetVIPMealResponse>(getVIPMealRequest);
        yield return null;
        Debug.Log("LV : " + getVIPMealResponse.VIPMealLV);
        Debug.Log("Amount : " + getVIPMealResponse.VIPMealAmount);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
