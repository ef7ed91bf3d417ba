using System;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

/// <summary>Weapons in a level: shooting and every gun's bullet, gun buttons, items, assistants, bonus carriers.</summary>
public class WeaponTests
{
    /// <summary>
    /// The given level entered as from the equipment screen (whose managers write the first saves), with
    /// these guns (each but the Magnum holding ammo rounds, at gunLevel), items (count each) and assistants in the slots.
    /// </summary>
    private static Session Level(int level, string guns, string items = "", string assistants = "", int ammo = 50, int count = 1, int gunLevel = 0)
    {
        string data = Play.Equipped("{\"LevelNumber\":" + level + ",\"OpenedLevel\":" + level + "}");
        Edit<ChangeableGunsParamsList>(data, "changeableParameters.json", g =>
        {
            g.changeableGunsParamsList.Where(p => p.gunName != "Magnum").ToList().ForEach(p => { p.ammoAmmount = ammo; p.gunLevel = gunLevel; });
            g.gameGunSetArray = Slots(guns, 4);
        });
        Edit<SerializableItemList>(data, "extraItemsParameters.json", i =>
        {
            i.serializableItemList.ForEach(x => x.ammount = count);
            i.serializableItemsInSlots = Slots(items, 6);
        });
        Edit<AssistantsList>(data, "assistantsList.json", a => a.assistantsInSlots = Slots(assistants, 2));
        return Play.Open("Main", data);
    }

    private static string[] Slots(string names, int n) { return (names + new string(',', n)).Split(',').Take(n).ToArray(); }

    private static void Edit<T>(string data, string file, Action<T> change)
    {
        string path = Path.Combine(data, file);
        T saved = JsonUtility.FromJson<T>(File.ReadAllText(path));
        change(saved);
        File.WriteAllText(path, JsonUtility.ToJson(saved));
    }

    private static string At(Vector3 p) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", p.x, p.y); }
    private static string At(Component c) { return At(c.transform.position); }

    /// <summary>Runs the level until its first two dogs attack the fence and stand still; returns them, the upper one first.</summary>
    private static DogZombie[] DogsAtTheFence(Session s)
    {
        for (int i = 0; i < 40 && UnityEngine.Object.FindObjectsOfType<DogZombie>().Any(d => d.GetZombieState() != ZombieState.Attacking); i++)
        {
            s.Do("wait 0.5");
        }
        return UnityEngine.Object.FindObjectsOfType<DogZombie>().OrderByDescending(d => d.transform.position.y).ToArray();
    }

    [Fact]
    public void HoldingFiresTheGunUntilTheClipEmptiesThenItReloadsAndAKillPays()
    {
        Session s = Level(1, "Magnum,ATRifle");
        DogZombie[] dogs = DogsAtTheFence(s);
        s.Do("click ATRifleButton(Clone)");
        string screen = s.Do("hold " + At(dogs[0]) + " 2.1\nshow");
        Assert.Contains("button ATRifleButton(Clone) \"45\"", screen);
        Assert.Contains("text ClipText: 0", screen);
        Assert.Contains("text ReloadText: RELOADING", screen);
        Assert.Contains("image ReloadBar", screen);
        Assert.Contains("text RewardText(Clone): 6", screen);
        Assert.Contains("ATRifleSound, ATRifleSound, zombieDeath", screen);
        Assert.Equal(6, MoneyAndMainFenceManager.gold);
        Assert.Equal(25, dogs[1].GetHealth());

        screen = s.Do("wait 1.6\nshow");
        Assert.Contains("text ClipText: 5", screen);
        Assert.DoesNotContain("RELOADING", screen);
        Assert.Equal(45, GunManager.actualChangeableGunsParams.Single(g => g.gunName == "ATRifle").ammoAmmount);

        // A zombie killed at the fence lies where it fell until it is gone.
        Vector3 fell = dogs[1].transform.position;
        s.Do("hold " + At(dogs[1]) + " 0.02\nwait 0.7\nhold " + At(dogs[1]) + " 0.02\nwait 0.15");
        Assert.Equal(ZombieState.Dying, dogs[1].GetZombieState());
        Assert.Equal(fell, dogs[1].transform.position);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>
    /// Each gun fired at the two dogs standing at the fence, at the upper one or between them:
    /// the damage each takes (for spread guns the damage of one bullet, which the total is a
    /// multiple of) and what else the bullet does.
    /// </summary>
    [Theory]
    [InlineData("Magnum", "upper", 0.02, 5, 0, "gone")]
    [InlineData("SniperRifle", "upper", 0.02, 10, 0, "through")]
    [InlineData("Bazooka", "between", 0.02, 15, 15, "gone")]
    [InlineData("FreezingGun", "between", 0.02, 7.5, 7.5, "frozen")]
    [InlineData("GraviGun", "between", 0.02, 10, 10, "pushed")]
    [InlineData("Shotgun", "between", 2.1, 3, 0, "spread")]
    [InlineData("AK47", "between", 2, 6.5, 0, "spread")]
    [InlineData("Maxim", "between", 2, 6.5, 0, "spread")]
    [InlineData("Flamethrower", "between", 1, 0, 0, "burning")]
    [InlineData("Laser", "upper", 1, 0, 0, "beam")]
    [InlineData("Tesla", "between", 1, 0, 0, "chain")]
    public void EachGunsBulletDoesItsOwnThing(string gun, string aim, float seconds, float upper, float lower, string effect)
    {
        Session s = Level(1, "Magnum," + gun);
        DogZombie[] dogs = DogsAtTheFence(s);
        Vector3 place = dogs[0].transform.position;
        Vector3 target = aim == "upper" ? place : (place + dogs[1].transform.position) / 2;
        s.Do("click " + gun + "Button(Clone)\nhold " + At(target) + " " + seconds.ToString(CultureInfo.InvariantCulture));
        string screen = s.Do("wait 0.15\nshow");
        s.Do("wait 0.6");
        float upperLoss = 25 - dogs[0].GetHealth();
        float lowerLoss = 25 - dogs[1].GetHealth();
        switch (effect)
        {
            case "spread":
                float bullets = (upperLoss + lowerLoss) / upper;
                Assert.True(bullets >= 1 && Math.Abs(bullets - Math.Round(bullets)) < 0.01, gun + " dealt " + upperLoss + " and " + lowerLoss);
                break;
            case "burning":
                Assert.True(upperLoss > 0 && lowerLoss > 0);
                Assert.All(dogs, d => Assert.NotNull(d.GetComponentInChildren<FiredDebuff>()));
                break;
            case "beam":
                Assert.True(upperLoss > 0);
                Assert.Equal(0, lowerLoss);
                break;
            case "chain":
                Assert.True(upperLoss > 0);
                Assert.Equal(upperLoss, lowerLoss, 3);
                break;
            default:
                Assert.Equal(upper, upperLoss, 3);
                Assert.Equal(lower, lowerLoss, 3);
                break;
        }
        Assert.Equal(effect == "through", screen.Contains("object SniperBullet(Clone)"));
        Assert.Equal(effect == "frozen", dogs[0].GetComponentInChildren<FreezedDebuff>() != null);
        Assert.Equal(effect == "pushed", dogs.All(d => d != null && d.transform.position.x > place.x + 0.5f));
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>
    /// The Tesla held at level 1 (three bolts) on the upper dog, then swept between both dogs: one
    /// bolt each; the lower dog, caught second, dies under the beam: its bolt goes and the upper
    /// dog keeps its own.
    /// </summary>
    [Fact]
    public void TheTeslaKeepsOneBoltOnEachLiveCaughtZombieAsItsAimSweepsAndTheyDie()
    {
        Session s = Level(1, "Magnum,Tesla", gunLevel: 1);
        DogZombie[] dogs = DogsAtTheFence(s);
        s.Do("click TeslaButton(Clone)");
        Held(dogs[0].transform.position + new Vector3(0, 2.5f, 0), 3);
        Held((dogs[0].transform.position + dogs[1].transform.position) / 2, 5);
        Assert.Equal(new GameObject[] { dogs[0].gameObject, dogs[1].gameObject }, Chained());

        dogs[1].SetHealth(0.1f);
        Held((dogs[0].transform.position + dogs[1].transform.position) / 2, 20);
        Assert.Equal(new GameObject[] { dogs[0].gameObject }, Chained());
        Input.SetPointer(Input.mousePosition, false);
        Host.Frame();
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>Keeps the pointer pressed at a world point for some frames.</summary>
    private static void Held(Vector3 world, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Input.SetPointer(Camera.main.WorldToScreenPoint(world), true);
            Host.Frame();
        }
    }

    /// <summary>What the Tesla's chained bolts end on, in the order they were made (a destroyed end as null).</summary>
    private static GameObject[] Chained()
    {
        return UnityEngine.Object.FindObjectsOfType<DigitalRuby.ThunderAndLightning.LightningBoltPathScript>()
            .Where(l => l.LightningPath[0].GetComponent<TeslaBullet>() != null)
            .Select(l => l.LightningPath[1] == null ? null : l.LightningPath[1]).ToArray();
    }

    /// <summary>
    /// A gravity blast landing just ahead of a walking dog (the shot flies about 0.36 s, the dog's
    /// front then stops some 0.07 short of the blast) catches it within its first 0.2 s: the dog
    /// is hurt and pushed back.
    /// </summary>
    [Fact]
    public void TheGravityBlastCatchesAZombieThatWalksIntoItAtOnce()
    {
        Session s = Level(1, "Magnum,GraviGun");
        s.Do("click CloseHelpButton\nwait 2\nclick GraviGunButton(Clone)\nwait 1");
        DogZombie dog = UnityEngine.Object.FindObjectsOfType<DogZombie>().OrderBy(d => d.transform.position.x).First();
        Vector3 shot = dog.transform.position;
        s.Do("hold " + At(shot - new Vector3(2.8f, 0, 0)) + " 0.02\nwait 1");
        Assert.Equal(15, dog.GetHealth(), 3);
        Assert.True(dog.transform.position.x > shot.x, "dog at " + dog.transform.position.x);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>An armoured zombie takes a third of a bullet's or a blast's power, unless the bullet pierces armour (AT rifle).</summary>
    [Theory]
    [InlineData("Magnum", 5 / 3f)]
    [InlineData("ATRifle", 15)]
    [InlineData("Bazooka", 5)]
    public void ArmourTakesAThirdUnlessTheBulletPiercesIt(string gun, float loss)
    {
        Session s = Level(27, "Magnum," + gun);
        ArmoredZombie armoured = UnityEngine.Object.FindObjectOfType<ArmoredZombie>();
        for (int i = 0; i < 60 && armoured.GetZombieState() != ZombieState.Attacking; i++)
        {
            s.Do("wait 0.5");
        }
        s.Do("click " + gun + "Button(Clone)\nwait 1\nhold " + At(armoured) + " 0.02\nwait 1");
        Assert.Equal(30 - loss, armoured.GetHealth(), 3);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>
    /// No level brings enough zombies for a kill bonus (level 1 needs 10 kills and brings 7), so
    /// rats are let in by the dogs at the fence, as a wave would. One rat dies with the first shot;
    /// nine die in one frame with the second: a super kill (1.5 times that frame's gold) and the
    /// tenth kill drops a bonus to tap.
    /// </summary>
    [Fact]
    public void ManyKillsInAFrameAreASuperKillAndTheTenthKillDropsABonus()
    {
        int gold = 8 + 72 + 108 + 25;
        Session s = Level(1, "Magnum");
        DogZombie[] dogs = DogsAtTheFence(s);
        GameObject rat = (GameObject)Resources.Load("ZombiesPrefabs/RatZombie");
        UnityEngine.Object.Instantiate(rat, dogs[1].transform.position, Quaternion.identity);
        for (int i = 0; i < 9; i++)
        {
            UnityEngine.Object.Instantiate(rat, dogs[0].transform.position, Quaternion.identity);
        }
        s.Do("wait 1\nhold " + At(dogs[1]) + " 0.02\nwait 0.5\nhold " + At(dogs[0]) + " 0.02");
        string screen = s.Do("wait 0.3\nshow");
        Assert.Contains("text RewardText(Clone): SUPER KILL X 1.5", screen);
        Assert.Equal(gold - 25, MoneyAndMainFenceManager.gold);

        s.Do("wait 1");
        s.Do("tap " + At(GameObject.Find("KillBonus(Clone)").transform.position));
        Assert.Equal(gold, MoneyAndMainFenceManager.gold);
        Assert.Null(GameObject.Find("KillBonus(Clone)"));
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Fact]
    public void EachGunButtonSwitchesTheGunItsPictureAndCounterAndADryGunFallsBackToTheMagnum()
    {
        Session s = Level(1, "Magnum,AK47,Bazooka", ammo: 3);
        SpriteRenderer hand = GameObject.Find("Hand").GetComponent<SpriteRenderer>();
        string screen = s.Do("wait 2.5\nshow");
        Assert.Contains("button MagnumButton(Clone) \"-\"", screen);
        Assert.Contains("button AK47Button(Clone) \"3\"", screen);
        Assert.Contains("button BazookaButton(Clone) \"3\"", screen);
        Assert.Contains("image AmmoImage: magnumBullet", screen);
        Assert.Equal("magnumSprite", hand.sprite.name);

        screen = s.Do("click BazookaButton(Clone)\nshow");
        Assert.Contains("image AmmoImage: bazookaBullet", screen);
        Assert.Equal("bazookaSprite", hand.sprite.name);
        screen = s.Do("click AK47Button(Clone)\nshow");
        Assert.Contains("image AmmoImage: ak47Bullet", screen);
        Assert.Contains("text ClipText: 3", screen);
        Assert.Equal("ak47Sprite", hand.sprite.name);

        screen = s.Do("hold 5 0 0.7\nshow");
        Assert.Contains("button AK47Button(Clone) \"0\"", screen);
        Assert.Contains("image AmmoImage: magnumBullet", screen);
        screen = s.Do("click AK47Button(Clone)\nshow");
        Assert.Contains("image AmmoImage: magnumBullet", screen);
        Assert.Equal("magnumSprite", hand.sprite.name);

        // A Magnum fired dry stays in hand and fires no more.
        GunManager.actualChangeableGunsParams.Single(g => g.gunName == "Magnum").ammoAmmount = 2;
        screen = s.Do("click MagnumButton(Clone)\nhold 5 0 2\nshow");
        Assert.Equal(2, screen.Split("magnumSound").Length - 1);
        Assert.Contains("image AmmoImage: magnumBullet", screen);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    [Fact]
    public void AnItemButtonSpendsOneAndTheItemWorksUntilTheStockIsEmpty()
    {
        Session s = Level(1, "Magnum", "Mine,Kamikaze,Napalm,Blitz");
        Zombie[] wave = UnityEngine.Object.FindObjectsOfType<Zombie>();
        string screen = s.Do("wait 2.5\ndrag MineButton(Clone) 3,2\nshow");
        Assert.Contains("button MineButton(Clone) \"1\"", screen);
        Assert.DoesNotContain("obstacle Mine", screen);

        screen = s.Do("drag MineButton(Clone) 3,-2.1\nclick NapalmButton(Clone)\nclick BlitzButton(Clone)\nshow");
        Assert.Contains("obstacle Mine(Clone) at (3, -2.1)", screen);
        Assert.Contains("button MineButton(Clone) \"0\"", screen);
        Assert.Contains("button NapalmButton(Clone) \"0\"", screen);
        Assert.Contains("button BlitzButton(Clone) \"10\"", screen);
        Assert.All(wave, z => Assert.NotNull(z.GetComponentInChildren<FiredDebuff>()));
        Assert.All(wave, z => Assert.InRange(z.GetHealth(), 0, z is DogZombie ? 15 : 10));
        Assert.Equal(4, s.Do("hold 8 5 1\nshow").Split("magnumSound").Length - 1);

        screen = s.Do("wait 3\nshow");
        Assert.DoesNotContain("obstacle Mine", screen);
        Assert.Contains("exploisonSound", screen);
        Assert.All(wave.OfType<DogZombie>(), d => Assert.True(d.GetHealth() <= 0));
        HyenaZombie hyena = wave.OfType<HyenaZombie>().Single();
        float health = hyena.GetHealth();
        screen = s.Do("drag KamikazeButton(Clone) " + At(hyena.transform.position - new Vector3(0.8f, 0, 0)).Replace(' ', ',') + "\nwait 1\nshow");
        Assert.Contains("button KamikazeButton(Clone) \"0\"", screen);
        Assert.True(hyena.GetHealth() <= health - 15);

        screen = s.Do("wait 5\ndrag MineButton(Clone) 3,-2.1\nclick BlitzButton(Clone)\nshow");
        Assert.DoesNotContain("obstacle Mine", screen);
        Assert.DoesNotContain("BlitzButton(Clone) \"", screen);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>
    /// Each placed or aimed item dragged from its button to the field at level 1, and the repair:
    /// the fence holds the upper dog, the electric fence and the monkey fighter hit what attacks
    /// them (the monkey a hyena, taller than itself), the spikes poison, the air strike's rockets
    /// blow up the first wave, the repair gives the fence 40% of its durability back.
    /// </summary>
    [Theory]
    [InlineData("Fence", "1,-0.8", 5)]
    [InlineData("ElectricFence", "1,-0.8", 5)]
    [InlineData("MonkeyFighter", "1,-1.9", 10)]
    [InlineData("Spikes", "1,0", 5)]
    [InlineData("AirStrike", "3,-1.5", 2)]
    [InlineData("Repair", null, 15)]
    public void EachItemHoldsOrHurtsTheZombiesOrMendsTheFence(string item, string to, float seconds)
    {
        Session s = Level(1, "Magnum", item);
        Zombie[] wave = UnityEngine.Object.FindObjectsOfType<Zombie>().OrderByDescending(z => z.transform.position.y).ToArray();
        Zombie upper = wave[0];
        s.Do("wait 2.5\n" + (to == null ? "" : "drag " + item + "Button(Clone) " + to + "\n") + "wait " + seconds.ToString(CultureInfo.InvariantCulture));
        float fence = MainBarrier.Instance.GetDurability();
        if (to == null)
        {
            s.Do("click RepairButton(Clone)");
        }
        Assert.Contains("button " + item + "Button(Clone) \"0\"", s.Show("ItemButtons"));
        Obstacle placed = UnityEngine.Object.FindObjectsOfType<Obstacle>().FirstOrDefault(o => !(o is MainBarrier));
        switch (item)
        {
            case "Fence":
            case "ElectricFence":
                Assert.Equal(ZombieState.Attacking, upper.GetZombieState());
                Assert.True(upper.transform.position.x > 1.5f);
                Assert.InRange(placed.GetDurability(), 1, 299);
                Assert.Equal(item == "ElectricFence", upper.GetHealth() < 25);
                break;
            case "MonkeyFighter":
                Assert.True(wave.OfType<HyenaZombie>().Single().GetHealth() < 20);
                break;
            case "Spikes":
                Assert.All(wave.OfType<DogZombie>(), d => Assert.True(d.GetHealth() < 25));
                break;
            case "AirStrike":
                Assert.All(wave, z => Assert.True(z.GetHealth() <= (z is DogZombie ? 25 : 20) - 12));
                break;
            case "Repair":
                Assert.InRange(MainBarrier.Instance.GetDurability(), Math.Min(fence + 400, 1000) - 5, 1000);
                break;
        }
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>The Freeze and AntiAir assistants on the nest of level 2 freeze a walker with their own power and shoot down a flier, spending their ammo.</summary>
    [Fact]
    public void AssistantsOnTheNestShootGroundAndFlyingZombiesWithTheirOwnAmmo()
    {
        Session s = Level(2, "Magnum", assistants: "AntiAir,Freeze");
        Zombie flier = UnityEngine.Object.FindObjectOfType<FlyingZombie>();
        string screen = s.Do("wait 4\nshow");
        Assert.Equal(Session.Find("BottomPosition").transform.position, GameObject.Find("AntiAirAssistant(Clone)").transform.position);
        Assert.Equal(Session.Find("TopPosition").transform.position, GameObject.Find("FreezeAssistant(Clone)").transform.position);
        Assert.Contains("ATRifleSound", screen);
        Assert.Contains("freezeExploisonSound", screen);
        float shots = (15 - flier.GetHealth()) / 3.5f;
        Assert.True(shots >= 1 && Math.Abs(shots - Math.Round(shots)) < 0.01, "flier health " + flier.GetHealth());
        Zombie frozen = UnityEngine.Object.FindObjectsOfType<Zombie>().Single(z => z.GetComponentInChildren<FreezedDebuff>() != null);
        Assert.Equal((frozen is DogZombie ? 25 : 20) - 2.2f, frozen.GetHealth(), 3);
        Assert.True(AssistantsManager.Instance.GetAssistantsList()[3].ammoAmmount < 1500);
        Assert.Equal(999, AssistantsManager.Instance.GetAssistantsList()[1].ammoAmmount);
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }

    /// <summary>A bonus carrier flies in on the level's interval and hovers; shot down it drops a bonus that falls, tapped it gives 50 gold or a Repair.</summary>
    [Fact]
    public void AShotCarrierDropsABonusThatATapCollects()
    {
        Session s = Level(1, "Magnum", "Repair");
        Vector3 was = Vector3.zero;
        GameObject carrier = null;
        for (int i = 0; i < 300 && (carrier == null || carrier.transform.position != was); i++)
        {
            was = carrier == null ? was : carrier.transform.position;
            s.Do("wait 0.1");
            carrier = GameObject.Find("RandomFlyBonusCarrier(Clone)");
        }
        string screen = s.Do("hold " + At(carrier.transform.position) + " 0.02\nwait 0.5\nshow");
        Assert.Contains("bonusDestroyed", screen);
        Assert.DoesNotContain("RandomFlyBonusCarrier", screen);
        GameObject bonus = GameObject.Find("AirBonus(Clone)");
        Vector3 dropped = bonus.transform.position;
        s.Do("wait 1");
        Assert.True(bonus.transform.position.y < dropped.y);
        s.Do("tap " + At(bonus.transform.position));
        Assert.Null(GameObject.Find("AirBonus(Clone)"));
        int repairs = ExtraItemsManager.actualSerializableItemList.Single(i => i.itemName == "Repair").ammount;
        Assert.True(MoneyAndMainFenceManager.gold == 50 && repairs == 1 || MoneyAndMainFenceManager.gold == 0 && repairs == 2);
        Assert.Contains("RepairButton(Clone) \"" + repairs + "\"", s.Show("ItemButtons"));
        Assert.True(Host.Errors.Count == 0, Play.Errors());
    }
}
