/*
 * Plays the power-ups end to end. A pooled power_up box is picked up, then each type is set as the
 * held power-up and used through the PowerUpButton, and its sound and its effect on the car, coins
 * or fuel are checked. Use returns the output of that click, and Drive gets the car moving in a
 * higher gear. Resets in between restore the gear ratio, drop the held power-up and end the coin
 * multiplier.
 */
using UnityEngine;
using Xunit;
using PowerUpType = PowerUpController.PowerUpType;

public class PowerUpTests
{
    [Fact]
    public void EachPowerUpPickedUpAndUsedHasItsEffect()
    {
        Game.New();
        PowerUpController powerUps = PowerUpController.Instance;
        PlayerVehicle car = Game.Car;
        Drive();
        PowerUpType picked = PowerUpType.None;
        // Records the type the pickup event reports.
        EventManager.EhdlPickupPowerUp handler = t => picked = t;
        EventManager.EventPickupPowerUp += handler;
        try
        {
            GameObject box = ObjectPoolManager.Instance.Get("power_up", Ahead(8f), Quaternion.identity, null);
            string output = Game.Output(() => Game.Until(() => picked != PowerUpType.None, 120));
            Assert.Contains("[sound] power_up", output);
            // The pickup yields one of the four usable types and holds it in the controller.
            Assert.InRange((int)picked, 1, 4);
            Assert.Equal(picked, powerUps.powerUpType);
            Game.Frames(15);
            Assert.False(box.activeSelf);
            // Fifteen frames later the box is inactive again with its scale back at one.
            Assert.Equal(Vector3.one, box.transform.localScale);
        }
        finally
        {
            EventManager.EventPickupPowerUp -= handler;
        }

        // The current gear and its ratio are saved to check that the boost's change is undone.
        VehicleGearboxGear boosted = car.Gearbox.CurrentGear;
        float ratio = boosted.GearRatio;
        try
        {
            float speed = car.Speed;
            Assert.Contains("[sound] speed_boost", Use(PowerUpType.SpeedBoost));
            // The boost sets 5600 rpm and more than triples the speed within two frames.
            Assert.Equal(5600f, car.Engine.Rpm);
            Game.Frames(2);
            Assert.True(car.Speed > 3f * speed);
            // the boosted gear has its own ratio again once it is left
            Game.ShiftUp(0.68f);
            Game.Frames(1);
            Assert.Equal(ratio, boosted.GearRatio);
        }
        finally
        {
            // The reset in finally leaves the ratio restored even if an assertion above failed,
            // and the car is driven again.
            GameController.Instance._OnButtonResetGame();
            Assert.Equal(ratio, boosted.GearRatio);
            Drive();
        }

        Assert.Contains("[sound] coin_multiplier", Use(PowerUpType.CoinMultiplier));
        // Using a power-up clears the held one.
        Assert.Equal(PowerUpType.None, powerUps.powerUpType);
        Coin(5f);
        // Under the multiplier one coin gives 3.
        Assert.True(Game.Until(() => PlayerProfile.Instance.Coins == 3, 90));
        GameController.Instance._OnButtonPauseGame();
        // Eleven one-second frames pass while paused. After resuming, the next coin adds only 1,
        // so the multiplier has ended.
        for (int i = 0; i < 11; i++)
            Engine.Frame(1f);
        GameController.Instance._OnButtonResumeGame();
        Coin(5f);
        Assert.True(Game.Until(() => PlayerProfile.Instance.Coins == 4, 90));
        // Thirty more frames add no coins, so the coin was counted once.
        Game.Frames(30);
        Assert.Equal(4, PlayerProfile.Instance.Coins);

        float ground = car.transform.position.y;
        Assert.Contains("[sound] jump", Use(PowerUpType.Jump));
        // The jump lifts the car more than 1.5 above the ground and it lands within 120 frames.
        Assert.True(Game.Until(() => car.transform.position.y > ground + 1.5f, 60));
        Assert.True(Game.Until(() => car.VehiclePhysics.OnGround, 120));

        car.Fuel = 40f;
        Assert.Contains("[sound] refill_fuel", Use(PowerUpType.FillFuel));
        // Fill fuel takes the tank from 40 to 90.
        Assert.Equal(90f, car.Fuel);
        // None plays no sound and leaves the fuel unchanged.
        Assert.DoesNotContain("[sound]", Use(PowerUpType.None));
        Assert.Equal(90f, car.Fuel);
    }

    [Fact]
    public void AResetDropsTheHeldPowerUpAndTheMultiplier()
    {
        Game.New();
        Game.Start();
        Use(PowerUpType.CoinMultiplier);
        // A held power-up is set directly, so the reset has something to drop.
        PowerUpController.Instance.powerUpType = PowerUpType.Jump;
        GameController.Instance._OnButtonResetGame();
        Assert.Equal(PowerUpType.None, PowerUpController.Instance.powerUpType);
        Drive();
        Coin(6f);
        // After the reset a coin gives 1, so the multiplier is gone too.
        Assert.True(Game.Until(() => PlayerProfile.Instance.Coins == 1, 120));
        Game.Frames(30);
        Assert.Equal(1, PlayerProfile.Instance.Coins);
    }

    private static string Use(PowerUpType ptype)
    {
        PowerUpController.Instance.powerUpType = ptype;
        return Game.Output(() => GameObject.Find("PowerUpButton").SendMessage("OnClick"));
    }

    private static void Drive()
    {
        Game.Start();
        Game.Pedal(0.68f);
        Game.Frames(90);
        Game.ShiftUp(0.68f);
    }

    private static Vector3 Ahead(float pdistance)
    {
        return Game.Car.transform.position + Game.Car.transform.forward * pdistance;
    }

    private static void Coin(float pahead)
    {
        // The pooled coin is put in its Idle state so it can be picked up.
        PickupCoin coin = ObjectPoolManager.Instance.Get("pickup_coin", Ahead(pahead), Quaternion.identity, null).GetComponent<PickupCoin>();
        coin.SetState(CoinState.Idle);
    }
}
