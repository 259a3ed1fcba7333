using System.Collections.Generic;

using UnityEngine;

using Talvovik;
using Talvovik.EntitySystem;
using Talvovik.Mechanics;

using BrareRix.Systems;

/**
 * In-app purchases.
 */
public class GalviliaPurchase : MonoBehaviour
{
    /// <summary>
    /// Both fields are static and shared, and ConsumableDict is read by other behaviours such as
    /// ContinueButtonBehaviour.
    /// </summary>
    public static string GalviliaProId = "com.bravano.galvilia.product.pro";
    public static Dictionary<string, int> ConsumableDict = new Dictionary<string, int>();

    void Start()
    {
         // Añadimos los productos que venderemos.

        PurchaseManager.AddProduct(GalviliaPurchase.GalviliaProId);
        PurchaseManager.AddProduct("com.bravano.galvilia.product.200coins");
        PurchaseManager.AddProduct("com.bravano.galvilia.product.450coins");
        PurchaseManager.AddProduct("com.bravano.galvilia.product.1000coins");
        PurchaseManager.AddProduct("com.bravano.galvilia.product.3000coins");

        foreach(IEntity consumable in EntitySystem.FindEntity("IngamePurchases").Childs) {
            // Maps each IngamePurchases child name to the MinValue of its Coins consumable. A
            // repeated name overwrites the earlier entry.
            ConsumableDict[consumable.Name] = consumable.FindChild("Coins").Get<IConsumable>().MinValue;
        }
     
        // Inicializamos el PurchaseManager.
        
        PurchaseManager.Init();
    }
    
    /// <summary>
    /// The handler is attached only while this component is enabled, so purchases finishing while
    /// it is disabled are not credited here.
    /// </summary>
    void OnEnable()
    {
        // Nos suscribimos al evento que lanza cuando la compra ha finalizado.

        PurchaseManager.purchaseEventHandler += purchaseFinished;
    }
    
    void OnDisable()
    {
        // Es importante desuscribirse del evento, ya que puede dar problemas si la escena se descarga y aun así queda suscrita.

        PurchaseManager.purchaseEventHandler -= purchaseFinished;
    }

    void Update()
    {

    }
    
    /** 
     * Ejectues compra GalviliaPRO.
     */ 
    public void BuyGalviliaPro() {
        bool processed = PurchaseManager.Purchase(GalviliaProId);
        if (processed) {
            // Only purchases that PurchaseManager accepted for processing are recorded as
            // StartPurchase.
            AnalyticsManager.RegisterEvent("StartPurchase");
        }
    }

    /**
     * Se ejecuta cuando termina el proceso de compra.
     */
    private void purchaseFinished (string productId, PurchaseManager.PurchaseResult result)
    {
        // En caso de error no hacemos nada.

        if (result == PurchaseManager.PurchaseResult.FAIL)
            return;
        
        // En caso de éxito, procesamos la compra.

        if (result == PurchaseManager.PurchaseResult.OK) {
            // Coins are read before crediting so the game-scene branch can pass only the
            // difference to the hero. Results other than OK and FAIL are ignored.
            int coinsBefore = EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value;
            // GalviliaPRO.

            if (productId == GalviliaPurchase.GalviliaProId) {
                // Purchased only ever moves to 1, so a repeated pro purchase leaves it unchanged.
                if (EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value != 1) {
                    EntitySystem.FindEntity("Stats").FindChild("Purchased").Get<IStat>().Value = 1;
                }
            }

            if (productId == "com.bravano.galvilia.product.200coins") {
                // The credited amounts differ from the id names: 200coins adds 250, 450coins 600,
                // 1000coins 1500 and 3000coins 6000.
                EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value += 250;   
            }
            
            if (productId == "com.bravano.galvilia.product.450coins") {
                EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value += 600;    
            }
            
            if (productId == "com.bravano.galvilia.product.1000coins") {
                EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value += 1500;  
            }
            
            if (productId == "com.bravano.galvilia.product.3000coins") {
                EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value += 6000;   
            }

            // Si compras dentro del juego
            if ((Application.loadedLevelName != "GameSceneWithBrareRix") && (Application.loadedLevelName != "LoaderScreen")) {
                // Outside the game and loader scenes, the stats are saved and the current scene is
                // reloaded.
                LoadManager.SaveToPlayerPrefs(EntitySystem.FindEntity("Stats"));
                Application.LoadLevel (Application.loadedLevelName);
            }// compras en el menu principal
            else if(Application.loadedLevelName == "GameSceneWithBrareRix") {
                // Nothing is saved in this branch; the hero receives only the delta. Example: 100
                // coins before a 200coins purchase and 350 after passes 250. In LoaderScreen only
                // the stat changes.
                int coins = EntitySystem.FindEntity("Stats").FindChild("Coins").Get<IStat>().Value - coinsBefore;

                GameObject.Find ("Gameplay").GetComponent<InitBrareRixScript>().manager.GetHero().ChangeCoins(coins);
            }
        }
    }
}
