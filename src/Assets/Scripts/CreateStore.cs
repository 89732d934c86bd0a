/*
 * Opens the top-up store by passing the target canvas to UIManager, then calling OpenStore on that
 * canvas's StoreController.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateStore : MonoBehaviour
{

    /// <summary>
    /// 打開儲值介面
    /// </summary>
    /// <param name="Target">儲值介面Canvas</param>
    public void OpenStore(GameObject Target)
    {
        UIManager.instance.UI_Open(Target);
        Target.GetComponent<StoreController>().OpenStore();
    }

    /// <summary>
    /// 創造儲值表格
    /// </summary>
    public void CreateStoreVM(Transform spawnPos=null)
    {

    }



		

}
