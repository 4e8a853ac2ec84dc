/*
 * Keeps one persistent bootstrap object. The first instance sets the frame rate, starts the
 * asynchronous config load and the billing SDK, and survives scene changes, while later copies
 * destroy themselves. Loading ends in LoadConfigFinish, which readies the UI and starts scene 0's
 * controllers.
 */
using UnityEngine;
using Core.Managers;
public class ManagerMain : MonoBehaviour
{
    private static bool _isLoaded = false;

    void Awake()
    {
        if (_isLoaded)
        {
            Destroy(gameObject);
        }
        else 
        {
            Application.targetFrameRate = 45;
			
            LoadConfig();

            // 设置成在场景切换过程中不被销毁
            _isLoaded = true;
            DontDestroyOnLoad(this.gameObject);
			
			// 初始化计费sdk
			CmBillingAndroid.Instance.InitializeApp();
        }
    }
	
	private void LoadConfig()
	{
		//协程管理器
        CoroutineManager.Init(this);
        CSVTemplate.Init(LoadConfigFinish);
	}
	
	void Start()
	{
        // 因为在Awake中初始化，所以不执行了，在LoadFinish回调delegate
	}
	
	private void LoadConfigFinish()
	{
        UIManager.GetInstance().LoadFinish();

		//初始化场景控制器列表
		ManagerController.Instance.Init();
		ManagerController.Instance.InitCTR((int)Tm.Core.GameScene.Main);
	}
	
	private void OnBillingResult(string result)
	{
        UIShop shop = (UIShop)UIManager.GetInstance().GetGameWindow(WindowID.WindowID_Shop);
        shop.BuyResult(result);
	}

    private void OnLoginResult(string result)
    {
        
    }

    public static void Billing(string index)
    {
        CmBillingAndroid.Instance.DoBilling(true, true, index, string.Empty, "Main", "OnBillingResult");
    }

    private void OnExitResult(string result)
    {
        // Only the result string "1" quits; any other value leaves the app running.
        if("1" == result)
        {
            Application.Quit();
        }
    }
}
