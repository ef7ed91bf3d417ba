/*
 * Builds three static tables of Upgrade records in Awake, for guns, items and assistants; each
 * record pairs a name with an array of prices and one extra integer. Because the lists are static
 * and recreated on every Awake, a new instance replaces the tables for all readers, and code that
 * reads them before the first Awake sees null.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpgradeAndPricesData : MonoBehaviour
{
    public static List<Upgrade> gunsUpgradeAndPrices;
    public static List<Upgrade> itemsUpgradeAndPrices;
    public static List<Upgrade> assistantsUpgradeAndPrices;

    public void Awake()
    {
        gunsUpgradeAndPrices = new List<Upgrade>();
        itemsUpgradeAndPrices = new List<Upgrade>();
        assistantsUpgradeAndPrices = new List<Upgrade>();

        // The arguments are a name, a price array and an integer whose meaning lives in Upgrade;
        // e.g. Magnum has five prices rising by 250, from 500 to 1500.
        Upgrade Magnum = new Upgrade("Magnum", new int[] { 500, 750, 1000, 1250, 1500 }, 300);
        Upgrade Shotgun = new Upgrade("Shotgun", new int[] { 650, 950, 1250, 1550, 1850 }, 550);

        Upgrade AK47 = new Upgrade("AK47", new int[] { 900, 1200, 1500, 1800, 2100 }, 850);
        Upgrade Bazooka = new Upgrade("Bazooka", new int[] { 950, 1300, 1650, 2000, 2350 }, 900);
        Upgrade ATRifle = new Upgrade("ATRifle", new int[] { 900, 1000, 1100, 1200, 1300 }, 650);

        Upgrade Flamethrower = new Upgrade("Flamethrower", new int[] { 1000, 1100, 1200, 1300, 1400 }, 700);
        Upgrade SniperRifle = new Upgrade("SniperRifle", new int[] { 1100, 1200, 1300, 1400, 1500 }, 750);
        Upgrade FreezingGun = new Upgrade("FreezingGun", new int[] { 1200, 1300, 1400, 1500, 1600 }, 800);

        Upgrade Maxim = new Upgrade("Maxim", new int[] { 1300, 1400, 1500, 1600, 1700 }, 850);
        Upgrade Laser = new Upgrade("Laser", new int[] { 1400, 1500, 1600, 1700, 1800 }, 950);
        Upgrade Tesla = new Upgrade("Tesla", new int[] { 1500, 1600, 1700, 1800, 1900 }, 1000);
        Upgrade GraviGun = new Upgrade("GraviGun", new int[] { 1600, 1700, 1800, 1900, 2000 }, 1100);

        //Add guns
        gunsUpgradeAndPrices.Add(Magnum);
        // Insertion order sets each entry's index, e.g. Magnum 0, Shotgun 1 and GraviGun 11 in
        // this list of twelve.
        gunsUpgradeAndPrices.Add(Shotgun);

        gunsUpgradeAndPrices.Add(AK47);
        gunsUpgradeAndPrices.Add(Bazooka);
        gunsUpgradeAndPrices.Add(ATRifle);

        gunsUpgradeAndPrices.Add(Flamethrower);
        gunsUpgradeAndPrices.Add(SniperRifle);
        gunsUpgradeAndPrices.Add(FreezingGun);

        gunsUpgradeAndPrices.Add(Maxim);
        gunsUpgradeAndPrices.Add(Laser);
        gunsUpgradeAndPrices.Add(Tesla);
        gunsUpgradeAndPrices.Add(GraviGun);


        Upgrade Blitz = new Upgrade("Blitz", new int[] { 800, 1050, 1300, 1550, 1700 }, 400);
        Upgrade Repair = new Upgrade("Repair", new int[] { 600, 800, 1000, 1200, 1400 }, 500);
        Upgrade Napalm = new Upgrade("Napalm", new int[] { 2500, 3500, 4500, 5500, 7000 }, 2000);
        Upgrade Fence = new Upgrade("Fence", new int[] { 400, 500, 600, 700, 800}, 600);
        // ElectricFence has six prices where every other entry here has five, so code indexing
        // these arrays must use each array's own length.
        Upgrade ElectricFence = new Upgrade("ElectricFence", new int[] { 500, 600, 700, 800, 900, 1000}, 750);
        Upgrade Mine = new Upgrade("Mine", new int[] { 800, 1050,1250, 1450, 1650 }, 500);
        Upgrade MonkeyFighter = new Upgrade("MonkeyFighter", new int[] {1000, 1350, 1700, 2050, 2400 }, 900);
        Upgrade Kamikaze = new Upgrade("Kamikaze", new int[] {1200, 1600, 2000, 2400, 2800 }, 1200);
        Upgrade AirStrike = new Upgrade("AirStrike", new int[] { 1250, 1750, 2250, 2750, 3250 }, 1500);
        Upgrade Spikes = new Upgrade("Spikes", new int[] {1000, 1100, 1200, 1300, 1400 }, 1000);

        //Add items
        itemsUpgradeAndPrices.Add(Blitz);
        // Items follow the same indexing, from Blitz at 0 to Spikes at 9.
        itemsUpgradeAndPrices.Add(Repair);
        itemsUpgradeAndPrices.Add(Napalm);
        itemsUpgradeAndPrices.Add(Fence);
        itemsUpgradeAndPrices.Add(ElectricFence);
        itemsUpgradeAndPrices.Add(Mine);
        itemsUpgradeAndPrices.Add(MonkeyFighter);
        itemsUpgradeAndPrices.Add(Kamikaze);
        itemsUpgradeAndPrices.Add(AirStrike);
        itemsUpgradeAndPrices.Add(Spikes);

        // These four names match the strings AssistantsPrefabHolder switches on.
        Upgrade Shmeiser = new Upgrade("Shmeiser", new int[] { 1500, 2500, 3500, 4500, 5500 }, 4000);
        Upgrade Freeze = new Upgrade("Freeze", new int[] { 2000, 3000, 4000, 5000, 6000 }, 5000);
        Upgrade Grenade = new Upgrade("Grenade", new int[] { 2500, 3500, 4500, 5500, 6500 }, 5500);
        Upgrade AntiAir = new Upgrade("AntiAir", new int[] { 2500, 3500, 4500, 5500, 6500 }, 6000);

        //Add asisstants
        assistantsUpgradeAndPrices.Add(Shmeiser);
        // Assistants sit at indices 0 to 3 in the order Shmeiser, Freeze, Grenade, AntiAir.
        assistantsUpgradeAndPrices.Add(Freeze);
        assistantsUpgradeAndPrices.Add(Grenade);
        assistantsUpgradeAndPrices.Add(AntiAir);
    }      
}
