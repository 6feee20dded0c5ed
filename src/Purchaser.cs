using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// In-app store: declares the paid products, starts a purchase from a shop button and hands a
    /// paid product on to what grants it, then records the spending and the order.
    /// </summary>
    public class Purchaser : MonoBehaviour, IStoreListener
    {
        public IStoreController m_StoreController;
        IExtensionProvider m_StoreExtensionProvider;

        public const string RUBY_220 = "ruby_220";
        public const string HERO_LEGACY = "hero_legacy";
        public const string NEWBIE_PACK = "newbie_pack";
        public const string VET_PACK = "vet_pack";
        public const string SP_BOOST = "sp_boost";
        // Followed by the pack number, 1 to MONTHLY_PACK_EA ("monthly_pack_1812_5" is the last).
        public const string MONTHLY_PACK = "monthly_pack_1812_";
        // Followed by DailyReward's item index.
        public const string DAILY_REWARD = "daily_reward_";

        readonly int MONTHLY_PACK_EA = 5;
        readonly int RUBY_220_EA = 220;

        // Prices in won, as CashManager counts the VIP totals. Products whose own grant method
        // adds its price (sp boost, daily reward) are not listed here.
        public int ruby_220_cash = 2500;
        public int hero_legacy_cash = 11000;
        public int newbie_pack_cash = 3300;
        public int vet_pack_cash = 11000;
        public int[] data_monthly_pack_cash = { 5500, 11000, 33000, 55000, 110000 };

        readonly string ISO_CODE = "KRW";

        GameManager gm;

        void Start()
        {
            gm = GameManager.instance;

            if (m_StoreController == null)
            {
                InitializePurchasing();
            }
        }

        public void InitializePurchasing()
        {
            if (IsInitialized())
            {
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            builder.AddProduct(RUBY_220, ProductType.Consumable);
            builder.AddProduct(SP_BOOST, ProductType.Consumable);
            // One-time products: the shop locks them once bought.
            builder.AddProduct(HERO_LEGACY, ProductType.NonConsumable);
            builder.AddProduct(NEWBIE_PACK, ProductType.NonConsumable);
            builder.AddProduct(VET_PACK, ProductType.NonConsumable);
            // Monthly packs can be bought up to five times a month, so they are consumable.
            for (int i = 1; i <= MONTHLY_PACK_EA; i++)
            {
                builder.AddProduct(MONTHLY_PACK + i, ProductType.Consumable);
            }
            for (int i = 0; i < gm.dr.data_cash.Length; i++)
            {
                builder.AddProduct(DAILY_REWARD + i, ProductType.Consumable);
            }

            UnityPurchasing.Initialize(this, builder);
        }

        bool IsInitialized()
        {
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }

        /// <summary>
        /// Shop button: asks the store to buy the product with this id.
        /// </summary>
        public void BuyProductID(string productId)
        {
            if (!IsInitialized())
            {
                Debug.Log("Purchaser: the store is not ready, " + productId + " not bought");
                Pop_Fail_Message();
                return;
            }

            Product product = m_StoreController.products.WithID(productId);
            if (product != null && product.availableToPurchase)
            {
                Debug.Log("Purchaser: buying " + productId);
                m_StoreController.InitiatePurchase(product);
            }
            else
            {
                Debug.Log("Purchaser: " + productId + " is not sold");
                Pop_Fail_Message();
            }
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("Purchaser: store ready");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Purchaser: store failed to start, " + error);
        }

        /// <summary>
        /// A paid product: grants it, then adds its price to the player's spending and records
        /// the order. A product without a receipt grants nothing.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Product product = args.purchasedProduct;
            if (product == null || !product.hasReceipt)
            {
                Debug.Log("Purchaser: purchase without a receipt, nothing granted");
                return PurchaseProcessingResult.Complete;
            }

            string id = product.definition.id;
            int cash = Grant(id);
            if (cash < 0)
            {
                Debug.Log("Purchaser: " + id + " is not sold here, nothing granted");
                return PurchaseProcessingResult.Complete;
            }

            Debug.Log("Purchaser: " + id + " granted");
            gm.cash_mgr.SaveLastestOrderId(product.transactionID);
            gm.cash_mgr.Upload_Order_Id(product.transactionID, cash.ToString(), ISO_CODE);

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            Debug.Log("Purchaser: purchase of " + (product == null ? "an unknown product" : product.definition.id)
                + " failed, " + failureReason);
            Pop_Fail_Message();
        }

        void Pop_Fail_Message()
        {
            gm.mm.Pop_Message("The purchase was not completed.");
        }

        /// <summary>
        /// Gives the player what the product holds and returns its price in won, or -1 for an id
        /// that is not sold here.
        /// </summary>
        int Grant(string id)
        {
            if (id == RUBY_220)
            {
                gm.mm.Show_Get_Item_List(Resourse_Type.ruby, 0, RUBY_220_EA);
                gm.cash_mgr.AddCash(ruby_220_cash);
                return ruby_220_cash;
            }

            if (id == SP_BOOST)
            {
                // Buy_Sp_Boost grants the boosts and adds its own price.
                gm.stage_point_mgr.Buy_Sp_Boost();
                return gm.stage_point_mgr.sp_boost_cost;
            }

            if (id == HERO_LEGACY)
            {
                Grant_Hero_Legacy();
                gm.cash_mgr.AddCash(hero_legacy_cash);
                return hero_legacy_cash;
            }

            if (id == NEWBIE_PACK)
            {
                Grant_One_Time_Pack(gm.cash_mgr.data_newbie_pack, gm.cash_mgr.newbie_pack_savename);
                gm.cash_mgr.AddCash(newbie_pack_cash);
                return newbie_pack_cash;
            }

            if (id == VET_PACK)
            {
                Grant_One_Time_Pack(gm.cash_mgr.data_veteran_pack, gm.cash_mgr.vet_pack_savename);
                gm.cash_mgr.AddCash(vet_pack_cash);
                return vet_pack_cash;
            }

            int num;
            if (id.StartsWith(MONTHLY_PACK) && int.TryParse(id.Substring(MONTHLY_PACK.Length), out num)
                && num >= 1 && num <= gm.cash_mgr.package_savename.Length && num <= data_monthly_pack_cash.Length)
            {
                Grant_Monthly_Pack(num - 1);
                gm.cash_mgr.AddCash(data_monthly_pack_cash[num - 1]);
                return data_monthly_pack_cash[num - 1];
            }

            if (id.StartsWith(DAILY_REWARD) && int.TryParse(id.Substring(DAILY_REWARD.Length), out num)
                && num >= 0 && num < gm.dr.data_cash.Length)
            {
                // Buy grants the blessing days of current_item and adds its own price.
                gm.dr.current_item = num;
                gm.dr.Buy();
                return gm.dr.data_cash[num];
            }

            return -1;
        }

        /// <summary>
        /// Hold-to-attack (the "push_attack" key, as the mailbox's "gauntlet" gives it) and attack
        /// speed at its top level; CashManager locks the item once both hold.
        /// </summary>
        void Grant_Hero_Legacy()
        {
            PlayerPrefs.SetInt("push_attack", 1);
            PlayerPrefs.SetInt("push_atk_state", 1);
            gm.am.Load();

            gm.st_atk_speed.lv = gm.st_atk_speed.max_lv;
            PlayerPrefs.SetInt(gm.st_atk_speed.savename, gm.st_atk_speed.lv);
            gm.st_atk_speed.Refresh();

            gm.cash_mgr.Refresh_Shop();
        }

        /// <summary>
        /// Items are in the order ruby, attack potion, time potion, as the pack text shows them.
        /// Having the savename key marks the pack as bought.
        /// </summary>
        void Grant_One_Time_Pack(Shop_Items pack, string savename)
        {
            gm.mm.Show_Get_Item_List(Resourse_Type.ruby, 0, pack.item[0].ea);
            gm.mm.Show_Get_Item_List(Resourse_Type.potion, 0, pack.item[1].ea);
            gm.mm.Show_Get_Item_List(Resourse_Type.potion_time, 0, pack.item[2].ea);

            PlayerPrefs.SetInt(savename, 1);
            gm.cash_mgr.Refresh_Shop();
        }

        /// <summary>
        /// Ruby, stage point boosts, each of the three potions and each of the three elemental
        /// fragments, then one more of this month's buys.
        /// </summary>
        void Grant_Monthly_Pack(int i)
        {
            CashManager cm = gm.cash_mgr;

            gm.mm.Show_Get_Item_List(Resourse_Type.ruby, 0, cm.data_monthly_pack_ruby[i]);
            gm.mm.Show_Get_Item_List(Resourse_Type.sp_boost, 0, cm.data_monthly_pack_sp_boost[i]);

            gm.mm.Show_Get_Item_List(Resourse_Type.potion, 0, cm.data_monthly_pack_potion[i]);
            gm.mm.Show_Get_Item_List(Resourse_Type.potion_time, 0, cm.data_monthly_pack_potion[i]);
            gm.mm.Show_Get_Item_List(Resourse_Type.potion_atk_speed, 0, cm.data_monthly_pack_potion[i]);

            // Some packs hold no fragments.
            if (cm.data_monthly_pack_pet_elemental[i] > 0)
            {
                gm.mm.Show_Get_Item_List(Resourse_Type.fire_element, 0, cm.data_monthly_pack_pet_elemental[i]);
                gm.mm.Show_Get_Item_List(Resourse_Type.water_element, 0, cm.data_monthly_pack_pet_elemental[i]);
                gm.mm.Show_Get_Item_List(Resourse_Type.earth_element, 0, cm.data_monthly_pack_pet_elemental[i]);
            }

            cm.monthly_pack_buy_count[i]++;
            PlayerPrefs.SetInt(cm.package_savename[i], cm.monthly_pack_buy_count[i]);
            cm.Refresh_Shop();
        }
    }
}
