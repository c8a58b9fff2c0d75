/*
 * Drives the garage scripts as the game's buttons and frames would. Each test resets the host to a
 * scene, builds its objects by hand, and sets PlayerPrefs, Screen and Input values directly. It
 * then steps frames or calls the scripts' public methods and checks the saved prefs, Text strings,
 * bar fill amounts and which panels are active. The keys for each car are a base name followed by
 * the car's index, so car 1's fuel is saved under FuelPP1.
 */
using EVP;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static World;

// The garage, paint, fuel and repair, cash and the vehicle controls.
public class GarageTests
{
    private static Text NewText(string name) => Go(name).AddComponent<Text>();

    private static Image NewBar(string name) => Go(name).AddComponent<Image>();

    // The car shop: three cars under CarRotate, the first shown, and the colour map in front of the
    // main camera, 100 by 50 units on a 200 by 100 screen.
    private static (CarSelect, ColorPicker) GarageScene()
    {
        Host.Reset("Scene4CarShop");
        Screen.width = 200;
        Screen.height = 100;
        var camera = Go("Main Camera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var map = new Texture2D(4, 4, TextureFormat.RGB24, false);
        // The paint test expects to pick this single red texel at (3, 1).
        map.SetPixel(3, 1, new Color(1, 0, 0));
        var pickerObject = Go("ColorPicker");
        pickerObject.AddComponent<BoxCollider>().size = new Vector3(100, 50, 1);
        pickerObject.AddComponent<MeshRenderer>().material = new Material { mainTexture = map };
        var picker = pickerObject.AddComponent<ColorPicker>();
        var rotate = Go("CarRotate");
        var select = rotate.AddComponent<CarSelect>();
        select.CARMeshObjs = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var car = select.CARMeshObjs[i] = Go("Car_" + (i + 1), rotate);
            car.AddComponent<Customizations>();
            Go("CarBody", car).AddComponent<MeshRenderer>().sharedMaterial = new Material();
            car.SetActive(i == 0);
        }
        select.carForColor = picker;
        select.fuelBar = NewBar("FuelBar");
        select.DamageBar = NewBar("DamageBar");
        select.carName = new[] { "Sedan", "Coupe", "Truck" };
        select.CarText = NewText("CarName");
        return (select, picker);
    }

    [Fact]
    public void CarSelectStoresDefaultsAndWrapsAround()
    {
        var (select, picker) = GarageScene();
        PlayerPrefs.SetFloat("FuelPP1", 0.3f);
        PlayerPrefs.SetFloat("DamagePP1", 0.6f);
        Host.Step();
        // Keys that are still unset get 100 on the first frame, even FuelPP11, while FuelPP1 keeps
        // the 0.3 stored before that frame.
        Assert.True(PlayerPrefs.GetFloat("FuelPP11") == 100 && PlayerPrefs.GetFloat("DamagePP0") == 100 && PlayerPrefs.GetFloat("FuelPP1") == 0.3f);
        Assert.True(select.fuelBar.fillAmount == 1 && select.CarText.text == "Sedan" && PlayerPrefs.GetString("FuelPP") == "FuelPP0");
        // The picker paints the body of whichever car is shown.
        Assert.Same(GameObject.Find("CarRotate/Car_1/CarBody").GetComponent<MeshRenderer>(), picker.car);

        // Showing the next car hides the others and reloads both bars from that car's saved
        // values, 0.3 and 0.6, rather than from defaults.
        select.showNextBIKE();
        Assert.True(!select.CARMeshObjs[0].activeSelf && select.CARMeshObjs[1].activeSelf && !select.CARMeshObjs[2].activeSelf);
        Assert.Same(select.CARMeshObjs[1].transform.Find("CarBody").GetComponent<MeshRenderer>(), picker.car);
        Assert.True(select.fuelBar.fillAmount == 0.3f && select.DamageBar.fillAmount == 0.6f && select.CarText.text == "Coupe");
        Assert.True(PlayerPrefs.GetInt("CarInUse") == 1 && PlayerPrefs.GetString("FuelPP") == "FuelPP1" && PlayerPrefs.GetString("DamagePP") == "DamagePP1");
        // From index 1, two more steps go to 2 and then 0, and one step back from 0 wraps round to
        // the last car, index 2.
        select.showNextBIKE();
        select.showNextBIKE();
        Assert.Equal(0, CarSelect.CARIndex);
        select.showPreviousBIKE();
        Assert.Equal(2, CarSelect.CARIndex);
        Assert.True(select.CARMeshObjs[2].activeSelf && !select.CARMeshObjs[0].activeSelf && select.CarText.text == "Truck");
    }

    [Fact]
    public void PaintTakesTheColourUnderThePointer()
    {
        var (_, picker) = GarageScene();
        // The pointer sits 30 pixels right of the screen centre (100, 50) and 10 pixels below it,
        // and the test expects that point to land on the red texel.
        Input.mousePosition = new Vector3(100 + 30, 50 - 10, 0);
        Host.Step();
        var paint = picker.car.sharedMaterial;
        Assert.Equal(new Color(1, 0, 0), paint.GetColor("_Color"));
        paint.SetColor("_Color", Color.white);
        // A pointer at (10, 50) must leave the white that was just set unchanged.
        Input.mousePosition = new Vector3(10, 50, 0);
        Host.Step();
        Assert.Equal(Color.white, paint.GetColor("_Color"));
    }

    private static CashManager Cash(out Text vd)
    {
        var manager = Go("CashManager").AddComponent<CashManager>();
        vd = manager.VDText = NewText("VD");
        manager.XPText = NewText("XP");
        return manager;
    }

    [Fact]
    public void FuelAndRepairArePricedPaidAndGiven()
    {
        var (select, _) = GarageScene();
        // Car 1 has its fuel at 0.5 and its damage bar at 0.25, with 150 V$ to spend.
        PlayerPrefs.SetFloat("FuelPP1", 0.5f);
        PlayerPrefs.SetFloat("DamagePP1", 0.25f);
        PlayerPrefs.SetInt("EarnedVDollar", 150);
        var garage = Go("Garage").AddComponent<FuelDamage>();
        garage.cashManager = Cash(out var vd);
        garage.InsufficientVD = Hidden("InsufficientVD");
        garage.RefillPopUp = Hidden("RefillPopUp");
        garage.RepairPopUp = Hidden("RepairPopUp");
        garage.FuelAmount = NewText("FuelAmount");
        garage.DamageAmount = NewText("DamageAmount");
        garage.fuelBar = select.fuelBar;
        garage.DamageBar = select.DamageBar;
        garage.fuelBar2 = NewBar("Fuel2");
        garage.DamageBar2 = NewBar("Damage2");
        Host.Step();

        // The car chosen after the garage opened is priced, paid for and saved; the first is not.
        select.showNextBIKE();
        garage.RefillUI();
        garage.RepairUI();
        // With these levels the refill is priced at 125 V$ and the repair at 375 V$.
        Assert.True(garage.FuelAmount.text == "125 V$:" && garage.DamageAmount.text == "375 V$:");
        Assert.True(garage.RefillPopUp.activeSelf && garage.RepairPopUp.activeSelf);
        // Paying 125 of the 150 leaves 25, closes the popup, fills both fuel bars and saves 1 as
        // car 1's fuel.
        garage.RefillUsingVD();
        Assert.True(PlayerPrefs.GetInt("EarnedVDollar") == 25 && vd.text == "V$: 25" && !garage.RefillPopUp.activeSelf);
        Assert.True(garage.fuelBar.fillAmount == 1 && garage.fuelBar2.fillAmount == 1 && PlayerPrefs.GetFloat("FuelPP1") == 1 && PlayerPrefs.GetFloat("FuelPP0") == 100);
        // At 375 V$ the repair costs more than the 25 left, so the shortfall panel shows, the
        // popup stays open and nothing is paid or saved.
        garage.RepairUsingVD();
        Assert.True(garage.InsufficientVD.activeSelf && garage.RepairPopUp.activeSelf);
        Assert.True(PlayerPrefs.GetInt("EarnedVDollar") == 25 && PlayerPrefs.GetFloat("DamagePP1") == 0.25f);
        // The ad paths cost nothing: the balance is still 25 after both the repair and the later
        // refill.
        garage.RepairUsingAds();
        Assert.True(garage.DamageBar2.fillAmount == 1 && PlayerPrefs.GetFloat("DamagePP1") == 1 && PlayerPrefs.GetFloat("DamagePP0") == 100 && !garage.RepairPopUp.activeSelf);
        PlayerPrefs.SetFloat("FuelPP1", 0.2f);
        garage.RefillUI();
        garage.RefillUsingADs();
        Assert.True(PlayerPrefs.GetFloat("FuelPP1") == 1 && !garage.RefillPopUp.activeSelf && PlayerPrefs.GetInt("EarnedVDollar") == 25);

        garage.RefillUI();
        garage.RefillUIClose();
        garage.RepairUI();
        garage.RepairUIClose();
        Assert.False(garage.RefillPopUp.activeSelf || garage.RepairPopUp.activeSelf);
        // The two V$ buttons switch the loaded level, to Scene6Buy and then to Scene5FreeVD.
        garage.BuyVD();
        Assert.Equal("Scene6Buy", Application.loadedLevelName);
        garage.FreeVD();
        Assert.Equal("Scene5FreeVD", Application.loadedLevelName);
    }

    [Fact]
    public void ACoinPaysThePlayerHidesAndComesBack()
    {
        Host.Reset("Level1");
        PlayerPrefs.SetInt("EarnedVDollar", 100);
        var coin = Go("Coin");
        var look = coin.AddComponent<MeshRenderer>();
        var box = coin.AddComponent<BoxCollider>();
        var cash = coin.AddComponent<Cash>();
        cash.cashManager = Cash(out var vd).gameObject;
        cash.particleManager = Go("Particles");
        var particles = cash.particleManager.AddComponent<ParticleSystem>();
        cash.soundManager = Go("Sound");
        var sound = cash.soundManager.AddComponent<AudioSource>();
        // The player is touched through its child named Body, and Rock is a collider with any
        // other name.
        Go("Body", Go("myplayer")).AddComponent<BoxCollider>();
        Go("Rock").AddComponent<BoxCollider>();
        Host.Step();

        Enter(coin, "Rock");
        // A touch from Rock already hides the coin's renderer and collider, yet it pays nothing
        // and plays no particles or sound.
        Assert.False(look.enabled || box.enabled || particles.isPlaying || sound.isPlaying);
        Assert.Equal(100, PlayerPrefs.GetInt("EarnedVDollar"));
        Enter(coin, "Body");
        // The touch from Body adds 50 V$, taking the balance from 100 to 150, records 50 under
        // CollVD and refreshes the V$ text.
        Assert.True(PlayerPrefs.GetInt("EarnedVDollar") == 150 && PlayerPrefs.GetInt("CollVD") == 50 && vd.text == "V$: 150");
        Assert.True(particles.isPlaying && sound.isPlaying);
        // No further touch is needed: the coin comes back by itself on the Host.Step(1) that
        // follows Host.Step(59), and not before.
        Host.Step(59);
        Assert.False(look.enabled || box.enabled);
        Host.Step(1);
        Assert.True(look.enabled && box.enabled);
    }

    [Fact]
    public void CashShowsVDollarsAndXP()
    {
        Host.Reset("Scene4CarShop");
        PlayerPrefs.SetInt("EarnedVDollar", 1200);
        PlayerPrefs.SetInt("xP", 7);
        var manager = Cash(out var vd);
        Host.Step();
        Assert.Equal("V$: 1200", vd.text);
        Assert.Equal("XP: 7", manager.XPText.text);
        // 2500000 is shown as 2.50M while 1200 is shown in full, and VDUpdate re-reads the pref
        // without waiting for a new frame.
        PlayerPrefs.SetInt("EarnedVDollar", 2500000);
        manager.VDUpdate();
        Assert.Equal("V$: 2.50M", vd.text);
    }

    [Fact]
    public void ControlsReachTheCar()
    {
        Host.Reset("Level1");
        var controls = Go("Controls").AddComponent<Controls>();
        // With no camera or car in the scene yet, the first frame leaves setup false.
        Host.Step();
        Assert.False(controls.setup);
        var camera = Go("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var view = camera.AddComponent<VehicleCameraController>();
        var car = Go("myplayer");
        var vehicle = car.AddComponent<VehicleController>();
        car.AddComponent<VehicleDamage>();
        var input = car.AddComponent<VehicleStandardInput>();
        var body = car.AddComponent<Rigidbody>();
        Host.Step();

        // The car is upside down at yaw 30 and moving at 8 along z, and ResetVehicle must turn it
        // upright and stop it.
        car.transform.rotation = Quaternion.Euler(0, 30, 180);
        body.velocity = new Vector3(0, 0, 8);
        controls.ResetVehicle();
        Assert.Equal(1f, Vector3.Dot(car.transform.up, Vector3.up), 3);
        Assert.Equal(Vector3.zero, body.velocity);
        Assert.Contains("Vehicle repaired", Log(controls.RepairVehicle));
        controls.VehicleCamSwitch();
        Assert.True(view.camSwitch);
        // The three assists start on, so one toggle each turns them off and a second toggle of ABS
        // turns it back on.
        controls.AbsToggle();
        controls.TcToggle();
        controls.EpsToggle();
        Assert.False(vehicle.absEnabled || vehicle.tcEnabled || vehicle.espEnabled);
        controls.AbsToggle();
        Assert.True(vehicle.absEnabled);
        // The hand brake also sets carIsReverse, and releasing the brake clears both.
        controls.HandBrakeOn();
        Assert.True(input.handBrake && input.carIsReverse);
        controls.HandBrakeOff();
        Assert.False(input.handBrake || input.carIsReverse);
    }
}
