/*
 * Static state shared by other classes: account and login data, map stage, user image and
 * settings, tool power values and a debug flag.
 */
using UnityEngine;

public class GameModel : MonoBehaviour
{
	public static AccountData accountData = new AccountData();

	public static LoginData loginData;

	public static MapStage mapStage;

	public static UserImg userImg;

	public static UserSetting userSetting;


	public static int FryToolPower = 1;
	public static float PanToolPower = 1f;

	public static bool DebugMode = false;
}
