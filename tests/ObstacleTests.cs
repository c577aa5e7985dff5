/*
 * Checks moving obstacles frame by frame: line movers in Once, PingPong and Loop modes, one led by
 * a delayed master, a circle mover, a spline mover that stops on BallInLunka, barriers with a
 * gear, and the short-lived ice mark. X and Z compare the x position to three places and the z
 * Euler angle to two.
 */
using UnityEngine;
using Xunit;

public class ObstacleTests : Host
{
  static void X(float x, GameObject o) { Assert.Equal(x, o.transform.position.x, 3); }
  static void Z(float z, GameObject o) { Assert.Equal(z, o.transform.rotation.eulerAngles.z, 2); }

  static GameObject At(string name, float x, float y, Transform parent = null)
  {
    var g = Make(name, parent);
    g.transform.position = new Vector3(x, y, 0f);
    return g;
  }

  static ObjectMoveLine Mover(ObjectMoveLine.MoveState mode, float y, float speed)
  {
    var l = Make("Line").AddComponent<ObjectMoveLine>();
    l.startPoint = At("A", 0f, y);
    l.endPoint = At("B", 10f, y);
    l.controlledObject = Make("Obj");
    l.moveState = mode;
    l.speed = speed;
    return l;
  }

  [Fact]
  public void Line()
  {
    var f = Mover(ObjectMoveLine.MoveState.Once, 2f, 1f);
    var p = Mover(ObjectMoveLine.MoveState.PingPong, 0f, 2f);
    var l = Mover(ObjectMoveLine.MoveState.Loop, 1f, 2f);
    f.masterObject = p.gameObject;
    p.delay = 0.5f;
    GameObject po = p.controlledObject, fo = f.controlledObject;
    // Each Step is one frame of the given length, so the expected positions are what the movers
    // reach in those frame sizes on a 10-long line.
    Engine.Step(0.7f);
    X(10f, po);
    X(4f, l.controlledObject);
    X(7f, fo);
    Engine.Step(0.3f);
    X(4f, po);
    X(4f, fo);
    Engine.Step(0.5f);
    X(0f, po);
    Engine.Step(0.3f);
    X(0f, po);
    Engine.Step(0.3f);
    X(6f, po);
  }

  [Fact]
  public void Circle()
  {
    var c = At("C", 1f, 2f).AddComponent<ObjectMoveCircle>();
    c.radius = 5f;
    c.speed = Mathf.PI / 2f;
    c.controlledObject = Make("Obj");
    // Centre (1, 2), radius 5, a quarter turn a second: (6, 2) after 1 s and (1, -3) after 2 s,
    // the z angle falling 90 degrees each time.
    Engine.Step(1f);
    X(6f, c.controlledObject);
    Assert.Equal(2f, c.controlledObject.transform.position.y, 3);
    Z(170f, c.controlledObject);
    Engine.Step(1f);
    X(1f, c.controlledObject);
    Assert.Equal(-3f, c.controlledObject.transform.position.y, 3);
    Z(80f, c.controlledObject);
  }

  [Fact]
  public void Spline()
  {
    var s = Make("S").AddComponent<SplineComponent>();
    At("P0", 0f, 0f, s.transform);
    At("P1", 10f, 0f, s.transform);
    var m = Make("M").AddComponent<ObjectMoveSpline>();
    m.m_spline = s;
    m.m_speed = 10f;
    m.m_position = 20f;
    Engine.Step();
    Engine.Step();
    X(0.3f, m.gameObject);
    Z(357f, m.gameObject);
    Engine.Run(1.16f);
    X(6.1f, m.gameObject);
    Z(270f, m.gameObject);
    Engine.Step();
    X(6.3f, m.gameObject);
    // BallInLunka halts the spline mover at x 6.3.
    m.SendMessage("BallInLunka");
    Engine.Run(1f);
    X(6.3f, m.gameObject);
  }

  [Fact]
  public void Barrier()
  {
    var a = At("A", 0f, 0f);
    var b = At("B", 5f, 0f);
    var gear = Make("Gear", a.transform, typeof(BarierAniGear));
    foreach (var g in new[] { a, b })
    {
      g.transform.rotation = Quaternion.Euler(0f, 0f, 10f);
      var r = g.AddComponent<BarierAni>();
      r.delay = 0.5f;
      r.speed = 180f;
    }
    Engine.Step();
    // Both barriers are turned after their first frame; a swings to 100.5 and later returns to 10,
    // the gear under it always at twice a's angle (201, then 20), while b ends at 12.
    a.transform.rotation = Quaternion.Euler(0f, 0f, 10.5f);
    b.transform.rotation = Quaternion.Euler(0f, 0f, 12f);
    Engine.Run(1.2f);
    Z(100.5f, a);
    Z(201f, gear);
    Engine.Run(3f);
    Z(10f, a);
    Z(20f, gear);
    Z(12f, b);
  }

  [Fact]
  public void IceMark()
  {
    var i = Make("Ice", null, typeof(BallForIce));
    // The ice mark lasts between 0.3 and 0.5 s.
    Engine.Step(0.3f);
    Assert.True(i != null);
    Engine.Step(0.2f);
    Assert.True(i == null);
  }
}
