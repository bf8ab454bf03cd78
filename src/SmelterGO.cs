/*
 * Turns ore plus fuel into products over time, using the three slots it holds. Slots call Run to
 * start a burn when the inputs and output allow it, and Interrupt to cancel one. Update counts the
 * timer down, then adds one or two products, uses up ore and fuel, saves all three slots and calls
 * Run again to chain the next burn. The slot ids are set to this smelter's id plus one, two and
 * three. The panel is hidden by moving it far off screen, not by deactivating it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SmelterGO : MonoBehaviour
{
    public static SmelterGO instance;

    public Transform SmelterPanel;
    public int id;

    public SlotMB ore;
    public SlotMB fuel;
    public SlotMBProduct product;

    public Text timerUI;

    /// <summary>
    /// Seconds a burn takes when the fuel's power equals the ore's fuel need; see Run.
    /// </summary>
    private float burnTime = 6;
    private bool burning;
    private float timer;
    private Vector3 openedPos;

    void OnEnable()
    {
        // Same as in Awake, so the ids are set again on every enable.
        ore.id = id + 1;
        fuel.id = id + 2;
        product.id = id + 3;
    }

    private void Awake()
    {
        // The position captured at wake is where SetActive(true) puts the panel back.
        openedPos = SmelterPanel.transform.position;

        instance = this;

        ore.id = id + 1;
        fuel.id = id + 2;
        product.id = id + 3;
    }
    

    public void SetActive(bool value)
    {
        if(value)
        {
            SmelterPanel.transform.position = openedPos;
        }
        else
        {
            SmelterPanel.transform.position = new Vector3(-1000, -1000, -1000);
        }
    }

    private void Update()
    {
        if(burning)
        {
            if(timer <= 0)
            {
                product.item.TurnOn();
                product.item.dropD = ore.item.dropD.product;

                //Calculate chances for a double product.
                if (Random.Range(0, 101) < AbilitiesHolder.instance.GetValue(AbilityType.luckyMelting) && product.item.count + 2 <= product.item.dropD.maxStack)
                {
                    // The int Random.Range excludes 101, so the roll is 0 to 100. With a
                    // luckyMelting value of 25, output doubles on rolls 0 to 24, which is 25 of
                    // 101 outcomes.
                    product.item.count++;
                    product.item.count ++; //double product
                }
                else
                {
                    product.item.count += 1;
                }

                SoundManager.instance.PlaySoundOneShot(SoundManager.SoundTheme.productReady, SoundManager.SoundTheme.productReadyVolume);

                // Fuel drops by the ore's fuelPowerForProduct, the same amount Run checked the
                // fuel count against.
                ore.item.count -= ore.item.dropD.oreCountForProduct;
                fuel.item.count -= ore.item.dropD.fuelPowerForProduct;

                ore.item.UpdateItemVisual();
                fuel.item.UpdateItemVisual();
                product.item.UpdateItemVisual();

                // An emptied slot loses its item type, so Run's null checks stop further burns.
                if (ore.item.count == 0)
                {
                    ore.item.dropD = null;
                    ore.item.TurnOff();
                }

                if(fuel.item.count == 0)
                {
                    fuel.item.dropD = null;
                    fuel.item.TurnOff();
                }

                ore.SaveSlot();
                fuel.SaveSlot();
                product.SaveSlot();

                burning = false;
                timer = 0;

                // Chains the next burn at once if inputs remain and the product stack has room.
                Run();
            }
            else
            {
                timer -= Time.deltaTime;
            }

            timerUI.text = timer.ToString("0.0");

        }
    }

    public void Interrupt()
    {
        burning = false;
        timer = 0;

        timerUI.text = timer.ToString("0.0");
    }

    public void Run()
    {
        // Refuses when ore or fuel is missing, when the ore has no product, or when the output
        // already holds a full stack or a different product.
        if (ore.item.dropD == null || ore.item.dropD.product == null || fuel.item.dropD == null || (product.item.dropD != null && (product.item.count >= product.item.dropD.maxStack || product.item.dropD != ore.item.dropD.product)))
        {
            return;
        }

        // The burning check stops repeated calls from resetting the timer of a burn that is
        // already running.
        if (fuel.item.dropD.fuelPower > 0 && fuel.item.count >= ore.item.dropD.fuelPowerForProduct && ore.item.count >= ore.item.dropD.oreCountForProduct &&   !burning)
        {
            burning = true;
            // Stronger fuel shortens the burn: burnTime 6, fuelPowerForProduct 2 and fuelPower 4
            // give 6*2/4 = 3 seconds.
            timer = burnTime * ore.item.dropD.fuelPowerForProduct / fuel.item.dropD.fuelPower;
        }

    }
}
