/*
 * Shows one food item at a time out of the foodName list, reading each item's count from
 * PlayerPrefs under the item's name. Init rebuilds the display from the first owned entry and
 * counts how many entries are owned. Next and Previous step from foodOrder to the nearest owned
 * entry in either direction. Eat applies the shown item's effect, lowers its count and calls Init
 * again, so the display and buttons follow the new stock. These methods share prefabFood,
 * foodOrder and foodLength, and ShowNoFoodButton turns foodLength into the market, count and arrow
 * button states.
 */
using UnityEngine;

public class Food : MonoBehaviour
{
    /// <summary>
    /// Index into foodName of the item on display; Next and Previous search outward from here.
    /// </summary>
    internal int foodOrder;
    /// <summary>
    /// Copy of foodName.Length taken in Start, used as the upper clamp bound for foodOrder.
    /// </summary>
    private int items;
    public string[] foodName;
    /// <summary>
    /// Instance of the item on display; Eat picks its effect by comparing this object's name with
    /// the potion names.
    /// </summary>
    internal GameObject prefabFood;
    public GameObject count;
    public GameObject Parent;
    public GameObject market;
    public GameObject nextButton;
    public GameObject previousButton;
    public UILabel foodCount;
    /// <summary>
    /// Number of foodName entries with a positive stored count, as counted by the last Init.
    /// </summary>
    private int foodLength;
    /// <summary>
    /// Star particle shown while a potion takes effect, removed by DestroyParticle eight seconds
    /// later.
    /// </summary>
    internal GameObject particle;
    public GameObject particleParent;

    private void Start()
    {
        items = this.foodName.Length;
    }

    public void Init()
    {
        // Clear the current instance first so that the rebuild does not leave the old one under
        // Parent.
        Destroy();
        foodLength = 0;
        for (int a = 0; a < this.foodName.Length; a++)
        {
            if (PlayerPrefs.GetInt(this.foodName[a]) > 0)
            {
                // Only the first owned entry is shown and sets foodOrder; later owned entries only
                // raise foodLength. Example: counts [0, 3, 2] show index 1 with label 3 and give
                // foodLength 2.
                if (this.prefabFood == null)
                {
                    this.prefabFood = NGUITools.AddChild(Parent, (Resources.Load("Food/" + this.foodName[a]) as GameObject));
                    this.foodOrder = a;
                    // With an active subscription the energy potion shows X instead of a count,
                    // and Eat does not use it up.
                    if (this.foodName[a] == "PotionEnergy" && Controller.isSubscriptionEnable)
                    {
                        this.foodCount.text = "X";
                    }
                    else
                    {
                        this.foodCount.text = PlayerPrefs.GetInt(this.foodName[a]).ToString();
                    }
                }
                this.foodLength++;
            }
        }
        ShowNoFoodButton();
    }

    public void Next()
    {
        // Step past the current entry, then scan forward for the next owned one. Example: counts
        // [2, 0, 5] with foodOrder 0 start the scan at 1, skip it and show index 2.
        this.foodOrder = Mathf.Clamp(this.foodOrder + 1, 0, this.items);
        for (int a = this.foodOrder; a < this.foodName.Length; a++)
        {
            if (PlayerPrefs.GetInt(this.foodName[a]) > 0)
            {
                Destroy();
                this.prefabFood = NGUITools.AddChild(Parent, (Resources.Load("Food/" + this.foodName[a]) as GameObject));
                this.foodOrder = a;
                if (this.foodName[a] == "PotionEnergy" && Controller.isSubscriptionEnable)
                {
                    this.foodCount.text = "X";
                }
                else
                {
                    this.foodCount.text = PlayerPrefs.GetInt(this.foodName[a]).ToString();
                }
                return;
            }
        }
        // No owned entry lies ahead, so take the step back. Example with three entries and
        // foodOrder 2: adding 1 gives 3, the loop does not run, and subtracting 1 restores 2.
        this.foodOrder = Mathf.Clamp(this.foodOrder - 1, 0, this.items);
        ShowNoFoodButton();
    }

    public void Previous()
    {
        this.foodOrder = Mathf.Clamp(this.foodOrder - 1, 0, this.items);
        // The clamp keeps the start at 0 or above, so the backward scan reads a valid index.
        for (int a = this.foodOrder; a >= 0; a--)
        {
            if (PlayerPrefs.GetInt(this.foodName[a]) > 0)
            {
                Destroy();
                this.prefabFood = NGUITools.AddChild(Parent, (Resources.Load("Food/" + this.foodName[a]) as GameObject));
                this.foodOrder = a;
                if (this.foodName[a] == "PotionEnergy" && Controller.isSubscriptionEnable)
                {
                    this.foodCount.text = "X";
                }
                else
                {
                    this.foodCount.text = PlayerPrefs.GetInt(this.foodName[a]).ToString();
                }
                return;
            }
        }
        // No owned entry was found at or before the searched index, so the earlier step is added
        // back.
        this.foodOrder = Mathf.Clamp(this.foodOrder + 1, 0, this.items);
        ShowNoFoodButton();
    }

    public void Eat()
    {
        // During the tutorial, set up the teeth, queue half a bar of food and close the eat hint
        // before the item's own effect runs.
        if (TutoManager.tuto.isTutoEnable)
        {
            TeethManager.teeth.Init();
            BarManager.bar.addFood = 0.5f;
            TutoManager.tuto.DisableTutoEat();
        }
        // Potions are matched by name before ordinary food. Each plays its effect, lowers its
        // stored count by one and calls Init so the display follows the new stock.
        if (this.prefabFood.name == "PotionEnergy")
        {
            AnimationManager.animationManager.Potions();
            LoadParticle();
            Invoke("DestroyParticle", 8f);
            // Subscribers keep their energy potion count, which matches the X label set in Init.
            if (!Controller.isSubscriptionEnable)
            {
                PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            }
            BarManager.bar.addEnergy = 1f;
            BarManager.bar.BarEnergy();
            Init();
        }
        else if (this.prefabFood.name == "PotionFood")
        {
            AnimationManager.animationManager.Potions();
            LoadParticle();
            Invoke("DestroyParticle", 8f);
            PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            BarManager.bar.substractFood = 2f;
            BarManager.bar.BarFood();
            Init();
        }
        else if (this.prefabFood.name == "PotionAll")
        {
            AnimationManager.animationManager.Potions();
            LoadParticle();
            Invoke("DestroyParticle", 8f);
            PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            BarManager.bar.addEnergy = 1f;
            BarManager.bar.addFood = 1f;
            BarManager.bar.addJoy = 1f;
            BarManager.bar.BarFood();
            BarManager.bar.BarEnergy();
            BarManager.bar.BarJoy();
            Init();
        }
        else if (this.prefabFood.name == "PotionBaby")
        {
            // The baby and adult potions fade the screen out over 2.5 seconds and write a fixed
            // Character_Grow value (10 here, 11 below) before switching the size animation.
            Loader.loader.fade.enabled = true;
            Loader.loader.FadeOut(2.5f);
            LoadParticle();
            Invoke("DestroyParticle", 8f);
            PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            PlayerPrefs.SetInt("Character_Grow", 10);
            AnimationManager.animationManager.NoGift();
            AnimationManager.animationManager.Tall02();
            Init();
        }
        else if (this.prefabFood.name == "PotionAdult")
        {
            Loader.loader.fade.enabled = true;
            Loader.loader.FadeOut(2.5f);
            LoadParticle();
            Invoke("DestroyParticle", 8f);
            PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            PlayerPrefs.SetInt("Character_Grow", 11);
            AnimationManager.animationManager.NoGift();
            AnimationManager.animationManager.Tall08();
            Init();
        }
        else if (BarManager.bar.foodNow < 1.4f)
        {
            AnimationManager.animationManager.Eat();
            PlayerPrefs.SetInt(this.prefabFood.name, PlayerPrefs.GetInt(this.prefabFood.name) - 1);
            BarManager.bar.addFood = 0.2f;
            // Outside the tutorial, each meal adds 5000 to all three teeth dirt timers, and
            // TeethManager is set up again once any of them passes 18000. Example: a timer at
            // 14000 becomes 19000 and triggers it.
            if (!TutoManager.tuto.isTutoEnable)
            {
                PlayerPrefs.SetFloat("UpperTeethDirt_Time", PlayerPrefs.GetFloat("UpperTeethDirt_Time") + 5000f);
                PlayerPrefs.SetFloat("LowerTeethDirt_Time", PlayerPrefs.GetFloat("LowerTeethDirt_Time") + 5000f);
                PlayerPrefs.SetFloat("TeethLaserDirt_Time", PlayerPrefs.GetFloat("TeethLaserDirt_Time") + 5000f);
                if (PlayerPrefs.GetFloat("UpperTeethDirt_Time") > 18000f || PlayerPrefs.GetFloat("LowerTeethDirt_Time") > 18000f || PlayerPrefs.GetFloat("TeethLaserDirt_Time") > 18000f)
                {
                    TeethManager.teeth.Init();
                }
                NotifsManager.notifs.TeethNotifs();
            }
            LevelUp();
            BarManager.bar.BarFood();
            // feeder counts meals eaten across sessions.
            PlayerPrefs.SetInt("feeder", PlayerPrefs.GetInt("feeder") + 1);
            Init();
        }
        else
        {
            AnimationManager.animationManager.Full();
        }
    }

    /// <summary>
    /// Frees the instance on display and unloads unused assets; does nothing when no item is shown.
    /// </summary>
    private void Destroy()
    {
        if (this.prefabFood != null)
        {
            NGUITools.Destroy(this.prefabFood);
            this.prefabFood = null;
            Resources.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// A foodLength of 0 shows the market button, hides the count and also opens the market
    /// tutorial. Fewer than two owned items hide both arrows, because there is nothing to switch
    /// to.
    /// </summary>
    private void ShowNoFoodButton()
    {
        if (this.foodLength == 0)
        {
            TutoManager.tuto.EnableTutoMarket();
            NGUITools.SetActive(this.market, true);
            NGUITools.SetActive(this.count, false);
            this.foodCount.text = "";
        }
        else
        {
            NGUITools.SetActive(this.market, false);
            NGUITools.SetActive(this.count, true);
        }
        if (this.foodLength <= 1)
        {
            NGUITools.SetActive(this.nextButton, false);
            NGUITools.SetActive(this.previousButton, false);
        }
        else
        {
            NGUITools.SetActive(this.nextButton, true);
            NGUITools.SetActive(this.previousButton, true);
        }
    }

    /// <summary>
    /// Outside the tutorial, each meal adds 20 to the level bar.
    /// </summary>
    private void LevelUp()
    {
        if (!TutoManager.tuto.isTutoEnable)
        {
            LevelManager.levelManager.addLevel = 20;
            LevelManager.levelManager.BarLevel();
        }
    }

    /// <summary>
    /// Only one star particle exists at a time; a second potion before DestroyParticle runs keeps
    /// the existing one.
    /// </summary>
    public void LoadParticle()
    {
        if (this.particle == null)
        {
            this.particle = NGUITools.AddChild(this.particleParent, (Resources.Load("Particles/Particle - Stars") as GameObject));
        }
    }

    public void DestroyParticle()
    {
        NGUITools.Destroy(this.particle);
        this.particle = null;
        Resources.UnloadUnusedAssets();
    }
}
