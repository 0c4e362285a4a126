/*
 * Steps the scripts through Game one Frame call at a time, as its Main does, then reads torques,
 * freeze flags, positions, forces, scroll offset and console text from the objects Game holds.
 * Move_main's flags and Input.axes are static, so tests set them directly. Assert.Equal's third
 * argument counts the decimal places compared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using Numerics = System.Numerics;

// Each test builds the scene and steps frames through the example's Game, as its start does.
public class JobTests {
    /// <summary>
    /// xUnit makes a new instance per test, so each test starts on a freshly built scene.
    /// </summary>
    Game game = new Game();

    float Torque(int wheel) => game.Wheels[wheel].rigidbody.torque.z;

    [Fact]
    public void DriveAddsTorqueByWheelRadiusEachStep() {
        game.Frame("");
        Assert.Equal(0, Torque(0));
        Assert.Equal(-0.5f, game.Body.rigidbody.centerOfMass.y);
        // Torque per move here is -30 over the radius: -60 on the back wheel (0.5), -120 on the
        // front (0.25).
        game.Frame("move");
        Assert.Equal(-60, Torque(0), 3);
        Assert.Equal(-120, Torque(1), 3);
        // Driving goes on without another "move": the back wheel gains -60 more.
        game.Frame("");
        Assert.Equal(-120, Torque(0), 3);
        game.Move.UserControlled = false;
        game.Frame("");
        Assert.Equal(-120, Torque(0), 3);
    }

    [Fact]
    public void HandbrakeFreezesWheelsWhileHeldOrFlagged() {
        game.Frame("Space");
        Assert.All(game.Wheels, wheel => Assert.True(wheel.rigidbody.freezeRotation));
        game.Frame("");
        Assert.All(game.Wheels, wheel => Assert.False(wheel.rigidbody.freezeRotation));
        Move_main.CarHandbrake = true;
        game.Frame("");
        game.Frame("");
        Assert.True(game.Wheels[1].rigidbody.freezeRotation);
    }

    [Fact]
    public void FlipDropsRollAndLiftsTheCar() {
        foreach (var key in new[] { "Z", "" }) {
            game.Ensemble.transform.rotation.value = Numerics.Quaternion.CreateFromAxisAngle(Numerics.Vector3.UnitZ, 0.5f);
            var y = game.Body.transform.position.y;
            // The Z pass clears the flag so only the key flips; the empty pass uses the flag.
            Move_main.CarFlip = key == "";
            game.Frame(key);
            Assert.Equal(0, Numerics.Vector3.Transform(Numerics.Vector3.UnitY, game.Ensemble.transform.rotation.value).X, 4);
            Assert.Equal(y + 0.2f, game.Body.transform.position.y, 4);
        }
    }

    [Fact]
    public void RestartBuildsTheSceneAnewAndClearsFlags() {
        foreach (var key in new[] { "R", "" }) {
            var body = game.Body;
            game.Frame("move");
            // Set before the restart to check that the new scene clears it.
            Move_main.CarFlip = true;
            Move_main.Reset = key == "";
            game.Frame(key);
            Assert.NotSame(body, game.Body);
            Assert.False(Move_main.CarFlip || Move_main.Reset);
            // The old front wheel had -120; zero shows a new one.
            Assert.Equal(0, Torque(1));
        }
    }

    [Fact]
    public void SpeedIsShownInKmph() {
        var output = new StringWriter();
        Console.SetOut(output);
        game.Frame("speed=10");
        // 10 m/s × 3.6 = 36 km/h.
        Assert.Equal(36, Move_main.CurrentSpeed);
        Assert.Contains("Speed: 36", output.ToString());
    }

    [Fact]
    public void SmokeIsPushedUpOnceDriving() {
        game.Frame("");
        Assert.Equal(0, game.Smoke.GetComponent<ParticleAnimator>().force.y);
        game.Frame("move");
        Assert.Equal(60, game.Smoke.GetComponent<ParticleAnimator>().force.y, 3);
    }

    [Fact]
    public void BackgroundScrollsWithSpeed() {
        game.Scroll.mat.mainTextureOffset.x = 1;
        game.Scroll.Start();
        Assert.Equal(0, game.Scroll.mat.mainTextureOffset.x);
        game.Frame("speed=10");
        game.Frame("");
        // Each frame adds 0.02 × 36 / 6000 = 0.00012; the speed carries into the second frame.
        Assert.Equal(2 * 0.02f * 36 / 6000, game.Scroll.mat.mainTextureOffset.x, 6);
    }

    [Fact]
    public void TiltTurnsTheBodyBeyondDeadZone() {
        var body = game.Body.rigidbody;
        // 0.05 is inside the dead zone: frozen, no torque.
        game.Frame("tilt=0.05");
        Assert.True(body.freezeRotation);
        Assert.Equal(0, body.torque.z);
        game.Frame("tilt=0.5");
        Assert.False(body.freezeRotation);
        // Torque is -1300 per unit of tilt: -650 now, then -0.2 adds 260, leaving -390.
        Assert.Equal(-650, body.torque.z, 3);
        game.Frame("tilt=-0.2");
        Assert.Equal(-390, body.torque.z, 3);
    }

    [Fact]
    public void CameraStandsBehindTargetAlongItsForward() {
        game.Body.transform.position = new Vector3(3, 1, 0);
        game.Camera.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1));
        game.Frame("");
        var position = game.Camera.transform.position;
        // Camera = body − 10 × forward (1, 0, 1)/√2: x 3 − 7.071, y 1, z −7.071.
        Assert.Equal(3 - 10 / MathF.Sqrt(2), position.x, 4);
        Assert.Equal(1, position.y, 4);
        Assert.Equal(-10 / MathF.Sqrt(2), position.z, 4);
    }

    [Fact]
    public void InputGetAxisDropsNoise() {
        Input.axes["Horizontal"] = 0.005f;
        // 0.005 is dropped; -0.3 passes unchanged.
        Assert.Equal(0, game.Move.InputGetAxis("Horizontal"));
        Input.axes["Horizontal"] = -0.3f;
        Assert.Equal(-0.3f, game.Move.InputGetAxis("Horizontal"));
    }
}
