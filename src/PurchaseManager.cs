/*
 * Wraps Unity IAP for the game. Awake registers the product IDs and starts initialization, and
 * OnInitialized stores the controller and extensions and sets initFinish. Buyproduct and Restore
 * use the store only after that flag is set. Every successful purchase ends in OnBuy, whether it
 * comes from the store through ProcessPurchase or directly in debug mode. OnBuy saves a
 * PlayerPrefs flag or gold and notifies the GameManager object by SendMessage. Static dictionaries
 * keep a display text and a price in yuan for each product ID.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System.Collections.Generic;

public class PurchaseManager : MonoBehaviour, IStoreListener{  
    /// <summary>
    /// Set only in OnInitialized. It stays false if initialization fails, and Buyproduct and
    /// Restore then return early after closing the waiting panel.
    /// </summary>
    public static bool initFinish = false;

    public const string ADS="lost_ads";
    public const string TIPS2 = "lost_level2_tips";
    public const string TIPS3 = "lost_level3_tips";
    public const string TIPS4 = "lost_level4_tips";
    public const string TIPS5 = "lost_level5_tips";
    public const string TIPS6 = "lost_level6_tips";
    public const string TIPS7 = "lost_level7_tips";

    public const string ALLTIP="lost_alltips";
    public const string GOLD30 = "lost_coins30";    
    public const string LOCK2 = "unlock_level7";
    public const string GAMEPASS = "lost_gamepass";
   

    private static PurchaseManager Instance;  
    public IStoreController controller;     //控制器  
    public IExtensionProvider extensions;   //供应器  
 
    private static Dictionary<string,int> dj;  	

    // 商品内容，支付面板和支付宝订单用
    public static Dictionary<string, string> productBoby = new Dictionary<string, string>
    {
        { ADS, "去除广告" },
        { TIPS2, "第2关提示" },
        { TIPS3, "第3关提示" },
        { TIPS4, "第4关提示" },
        { TIPS5, "第5关提示" },
        { TIPS6, "第6关提示" },
        { TIPS7, "第7关提示" },
        { ALLTIP, "全部提示" },
        { GOLD30, "30金币" },
        { LOCK2, "解锁第7关" },
        { GAMEPASS, "小游戏通关" },
    };
    // 商品价格（元）
    public static Dictionary<string, float> productPrice = new Dictionary<string, float>
    {
        { ADS, 6 },
        { TIPS2, 1 },
        { TIPS3, 1 },
        { TIPS4, 1 },
        { TIPS5, 1 },
        { TIPS6, 1 },
        { TIPS7, 1 },
        { ALLTIP, 6 },
        { GOLD30, 1 },
        { LOCK2, 3 },
        { GAMEPASS, 1 },
    };

	/// <summary>
	/// Creates a GameObject carrying the component when none exists. AddComponent runs Awake, which
	/// sets Instance itself and starts store initialization.
	/// </summary>
	public static PurchaseManager GetInstance () {
		if(Instance==null)
		{
			GameObject g=new GameObject();
			g.name="PurchaseManager";
			Instance=g.AddComponent(typeof(PurchaseManager)) as PurchaseManager;		
		}

		return Instance;	
	}
	
	/// <summary>
	/// Maps levels 2 to 7 to their tip product ID; any other level gives an empty string.
	/// </summary>
	public static string GetProductName(int level)
	{
		switch(level)
		{
			case 2:
				return TIPS2;
			case 3:
				return TIPS3;
			case 4:
				return TIPS4;
			case 5:
				return TIPS5;
			case 6:
				return TIPS6;
			case 7:
				return TIPS7;
			default:
				return string.Empty;
		}
	}

	void Awake()
	{
		// A copy placed in the scene becomes the one GetInstance returns. DontDestroyOnLoad keeps
		// it, and its store listener, across scene loads.
		Instance = this;
		DontDestroyOnLoad (gameObject);


        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        builder.AddProduct(ADS, ProductType.NonConsumable);
        builder.AddProduct(ALLTIP, ProductType.NonConsumable);
        builder.AddProduct(TIPS2, ProductType.NonConsumable);
        builder.AddProduct(TIPS3, ProductType.NonConsumable);
        builder.AddProduct(TIPS4, ProductType.NonConsumable);
        builder.AddProduct(TIPS5, ProductType.NonConsumable);
        builder.AddProduct(TIPS6, ProductType.NonConsumable);
        builder.AddProduct(TIPS7, ProductType.NonConsumable);
        builder.AddProduct(LOCK2, ProductType.NonConsumable);
        builder.AddProduct(GAMEPASS, ProductType.NonConsumable);

        // Only the gold pack is consumable and can be bought again. The others are non-consumable
        // and can return through Restore.
        builder.AddProduct(GOLD30, ProductType.Consumable);
        
        UnityPurchasing.Initialize(this, builder);
	}

	public string GetPrice(string productName)
	{
        // Reads the controller through GetInstance, and the controller stays null until
        // OnInitialized, so this needs the store to be ready. An unknown ID gives an empty string.
        foreach (Product item in GetInstance().controller.products.all)
        {
            if (item.definition.id == productName)
            {
                return item.metadata.localizedPriceString+string.Empty;
            }
        }

        return string.Empty;
	}

	public  void Buyproduct(string productName)
    {
		// In debug mode the store is skipped and the reward is granted at once.
		if (GameManager.isDbug) {
			OnBuy(productName);
			return ;
		}
        print(productName);

        if (!initFinish)
        {
            GameManager.GetInstance().showMessage("Failed", "Store not ready");
            GameObject.Find("GameManager").SendMessage("closeWaiting");
            return;
        }

		// The result arrives later through ProcessPurchase or OnPurchaseFailed.
		controller.InitiatePurchase(productName);
    }

    public void OnInitialized(IStoreController controller,IExtensionProvider extensions)
    {
        initFinish = true;
        GameManager.storeInitOk = true;
        this.controller = controller;
        this.extensions = extensions;
        if (homePanel.instance != null) //如果有在首页
        { 
            homePanel.instance.storeIsInitOk();
        }
    }

    private void OnBuy(string productName)
    {
        // The waiting panel is closed first for every ID, including IDs that match no case.
        GameObject.Find("GameManager").SendMessage("closeWaiting");
        switch (productName)
        {
            case TIPS2:
                PlayerPrefs.SetInt("allTips2", 1);
                // The flag is saved either way, but Buyhelp is sent only when homePanel.instance
                // is null.
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
           case TIPS3:
                PlayerPrefs.SetInt("allTips3", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case TIPS4:
                PlayerPrefs.SetInt("allTips4", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case TIPS5:
                PlayerPrefs.SetInt("allTips5", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case TIPS6:
                PlayerPrefs.SetInt("allTips6", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case TIPS7:
                PlayerPrefs.SetInt("allTips7", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case ALLTIP:
                PlayerPrefs.SetInt("allTip", 1);
                if (homePanel.instance == null)
                {
                    GameObject.Find("GameManager").SendMessage("Buyhelp");
                }
                break;
            case ADS:
                PlayerPrefs.SetInt("ads", 1);
                GameObject.Find("GameManager").SendMessage("RestoreAds"); 
                break;
            case GOLD30:
				GameManager.GetInstance().setGoldCount(30);
                break;
            case LOCK2:
                PlayerPrefs.SetInt("levelUnlock7", 1); 
				GameObject.Find("GameManager").SendMessage("BuylevelUnlock");
                break;
            case GAMEPASS:
                // Acts only when GameManager.xiaoGame is nonzero. It saves a pass flag keyed by
                // that number, for example xiaoGamePass3 for 3, and opens the linked object's
                // baseGuizi if it still exists. It then clears both, so a repeat purchase does
                // nothing until they are set again.
                if (GameManager.xiaoGame != 0)
                {
                    PlayerPrefs.SetInt("xiaoGamePass" + GameManager.xiaoGame, 1);
                    if (GameManager.xiaoGameTR)
                    {
                        GameManager.xiaoGameTR.GetComponent<baseGuizi>().onOpen();
                    }
                    GameManager.xiaoGame = 0;
                    GameManager.xiaoGameTR = null;
                }
                break;
        }
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)  
    {  
        // Returning Complete marks the purchase finished as soon as OnBuy returns.
        OnBuy(e.purchasedProduct.definition.id);
        return PurchaseProcessingResult.Complete; 
    }
    public void OnPurchaseFailed(Product item,PurchaseFailureReason r)  
    {

        GameObject.Find("GameManager").SendMessage("Failed");
    }
    //serinitialize初始化失败时调用  
    public void OnInitializeFailed(InitializationFailureReason error)  
    {  
        Debug.Log("Initialize Faild");
    } 


    public void Restore()
    {
        if (!initFinish)   //判断是不是有设置controller
		{
            GameObject.Find("GameManager").SendMessage("closeWaiting");
            return;
        }
        // 恢复购买：商店把已购买的商品交给ProcessPurchase，回复后关闭等待面板
        extensions.GetExtension<IAppleExtensions>().RestoreTransactions(result =>
        {
            GameObject.Find("GameManager").SendMessage("closeWaiting");
        });
    }

}
