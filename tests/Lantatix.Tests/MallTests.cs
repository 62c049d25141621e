/*
 * Covers spending in the mall (Sc0036), recharging through the payment screen (Sc0361),
 * phone-credit exchange (Sc0033) and the bag (Sc0039). The checks compare the client's messages
 * with the server's player records. OpenMall and OpenPayment sign in and open those screens, and
 * the caller owns and disposes the Game they return. Recharges create a server trade whose number
 * the payment screen keeps in Recharge.tradeNo, and the result of the phone payment is set through
 * the stub's AndroidJavaObject.AlipayAnswer.
 */
using GameServer;
using Lantatix.Sc0361;
using UnityEngine;
using Xunit;
using Player = GameServer.Player;

namespace Lantatix.Tests;

/// <summary>The mall (Sc0036), payment (Sc0361), phone-credit exchange (Sc0033) and the bag (Sc0039).</summary>
public class MallTests
{
    /// <summary>
    /// First throws for an unknown username, so callers pass seeded or already signed-in accounts.
    /// </summary>
    static Player Me(Game game, string username) => game.Server.State.Players.First(p => p.Username == username);

    static bool Active(string path) => GameObject.Find(path).activeSelf;

    /// <summary>Signs in and opens the mall from the lobby with the given button, its prices loaded.</summary>
    static Game OpenMall(string username, string password, string button = "onMall")
    {
        // The Game is returned undisposed; each test wraps it in a using.
        var game = new Game("Sc0002");
        game.Login(username, password);
        game.Do("send " + button);
        Assert.True(game.InScene("Sc0036"));
        // Waits for the printed "propData" reply, so the prices shown are the server's before any
        // purchase.
        Assert.True(game.RunUntil(() => game.Printed("\"propData\"")));
        return game;
    }

    /// <summary>Opens the payment screen for a recharge amount (1..4) from the mall.</summary>
    static Game OpenPayment(string username, string password, int amount)
    {
        // Enters the mall through the recharge button, then picks one of the four recharge
        // buttons.
        var game = OpenMall(username, password, "onChongzhi");
        game.Do("send OnChongzhi" + amount);
        Assert.True(game.InScene("Sc0361"));
        return game;
    }

    [Fact]
    public void MallBuysAPropAtTheServersPriceIntoTheBag()
    {
        using var game = OpenMall("buyer", "pw");
        game.Do("send OnBuy2");
        // The price in the prompt is 8888, the same amount taken from the balance below.
        Assert.Contains("您需要消耗8888豆豆，是否购买？", Game.Text("tipMsg"));
        game.Do("send SureBuy");
        Assert.True(game.RunUntil(() => Game.Text("dataMsg") == "购买成功"));
        // From 50000 beans, 8888 leaves 41112.
        Assert.Equal(50000 - 8888, Me(game, "buyer").DouNum);
        Assert.Equal(1, Me(game, "buyer").Prop(2));
        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void MallExchangesBeansForPoints()
    {
        using var game = OpenMall("zhangsan", "123456");
        int points = Me(game, "zhangsan").UseScore;
        // The first points button costs zhangsan 60000 of his 320000 beans and gives 600 points.
        game.Do("send OnMenuScore", "send onScore ButtonScore1", "send SureBuy");
        Assert.True(game.RunUntil(() => Game.Text("dataMsg") == "兑换成功，获得600积分"));
        Assert.Equal(320000 - 60000, Me(game, "zhangsan").DouNum);
        Assert.Equal(points + 600, Me(game, "zhangsan").UseScore);
    }

    [Fact]
    public void TooFewBeansOrPointsAreRefusedWithNothingTaken()
    {
        // Lisi holds 45000 beans, too few for OnBuy6 or the points exchange, and too few points
        // for the first phone-credit exchange.
        using var game = OpenMall("lisi", "123456");
        int points = Me(game, "lisi").UseScore;
        game.Do("send OnBuy6", "send SureBuy");
        Assert.True(game.RunUntil(() => Game.Text("dataMsg") == "豆豆不足，购买失败"));
        game.Do("send onClosePanelWindow", "send OnMenuScore", "send onScore ButtonScore1", "send SureBuy");
        Assert.True(game.RunUntil(() => Game.Text("dataMsg") == "豆豆不足，兑换失败"));
        game.Do("key escape");
        Assert.True(game.InScene("Sc0003"));
        game.Do("send OnDuihuan");
        Assert.True(game.InScene("Sc0033"));
        // Waits for the printed change100 data before choosing an exchange.
        Assert.True(game.RunUntil(() => game.Printed("\"change100\"")));
        game.Do("send OnClickExChange1", "send OnSureChange");
        Assert.True(game.RunUntil(() => Active("InfoWindow") && Game.Text("infoMsg") == "您的积分不足"));
        // After three refusals, beans, the prop and points are all unchanged.
        Assert.Equal(45000, Me(game, "lisi").DouNum);
        Assert.Equal(0, Me(game, "lisi").Prop(6));
        Assert.Equal(points, Me(game, "lisi").UseScore);
    }

    [Fact]
    public void MallRechargeTakesATradeNumberToThePaymentScreenAndBack()
    {
        using var game = OpenPayment("buyer", "pw", 3);
        // Opening the payment screen created exactly one trade, and its number is what the screen
        // holds.
        var trade = Assert.Single(game.Server.State.Trades);
        Assert.Equal(trade.TradeNo, Recharge.tradeNo);
        // Recharge option 3 creates a trade of 30.
        Assert.Equal(30, trade.Amount);
        game.Do("send onBack");
        Assert.True(game.InScene("Sc0036"));
    }

    [Fact]
    public void PaidPurchaseAddsTheBeansAndShowsThem()
    {
        using var game = OpenPayment("buyer", "pw", 2);
        // The stubbed phone payment answers "yes", so the trade is paid.
        AndroidJavaObject.AlipayAnswer = "yes";
        game.Do("send onPay");
        Assert.True(game.RunUntil(() => Active("InfoWindow") && Game.Text("InfoWindow/Label") == "充值成功，获得200000豆豆"));
        Assert.True(game.Server.State.Trades.Single().Paid);
        // Recharge option 2 adds 200000 beans to the 50000 the buyer started with.
        Assert.Equal(50000 + 200000, Me(game, "buyer").DouNum);
    }

    [Fact]
    public void UnpaidPurchaseAddsNothingAndAnEmptyEntrustIsRefused()
    {
        using var game = OpenPayment("buyer", "pw", 1);
        // With no payment answer set, the call only prints a failure, and no info window appears.
        game.Do("send onPay", "wait 1");
        Assert.True(game.Printed("phone: BuyByAlipay") && game.Printed("充值失败..."));
        Assert.False(Active("InfoWindow"));
        Assert.False(game.Server.State.Trades.Single().Paid);
        Assert.Equal(50000, Me(game, "buyer").DouNum);
        // Confirming an entrust with an empty account name is refused before any hint is sent.
        game.Do("send onEntrust Button_entrust", "send sureEntrust", "wait 1");
        Assert.Equal("受托人帐号不能为空！", Game.Text("InfoWindow/Label"));
        Assert.True(Active("OutWindow"));
        Assert.DoesNotContain(game.Server.State.Players, p => p.Hints.Any(h => h.Type == 8));
    }

    [Fact]
    public void PaymentIsEntrustedToAnotherAccount()
    {
        using var game = OpenPayment("buyer", "pw", 1);
        game.Do("send onEntrust Button_entrust", "type input_weituo lisi", "send sureEntrust");
        Assert.True(game.RunUntil(() => Game.Text("InfoWindow/Label") == "委托已发送，请等待对方支付"));
        // The entrusted account gets a type-8 hint whose content ends with "@", the trade number,
        // then "&6".
        Assert.Contains(Me(game, "lisi").Hints, h => h.Type == 8 && h.Content.EndsWith("@" + Recharge.tradeNo + "&6"));
        // The entrust button shows its entrustDrg sprite after sending.
        Assert.Equal("entrustDrg", GameObject.Find("Button_entrust/Background").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ExchangeBuysPhoneCreditWithPoints()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send OnDuihuan");
        Assert.True(game.InScene("Sc0033"));
        Assert.True(game.RunUntil(() => game.Printed("\"change100\"")));
        int points = Me(game, "zhangsan").UseScore;
        game.Do("send OnClickExChange2");
        // The tip names the player's current points and the 1000 points this gift costs.
        Assert.StartsWith($"您当前有{points}积分，可使用1000积分兑换本礼物！", Game.Text("tipTitle"));
        game.Do("send OnSureChange");
        Assert.True(game.RunUntil(() => Active("InfoWindow") && Game.Text("infoMsg") == "兑换成功！"));
        // The 1000 points are taken once the exchange succeeds.
        Assert.Equal(points - 1000, Me(game, "zhangsan").UseScore);
        game.Do("send closeInfoWindow", "send OnGoHelp");
        Assert.True(Active("SmWindow"));
        game.Do("send closeWindow", "send OnBackHome");
        Assert.True(game.InScene("Sc0003"));
    }

    [Fact]
    public void BagShowsThePropsHeld()
    {
        using var game = new Game("Sc0002");
        game.Login("zhangsan", "123456");
        game.Do("send onPackage");
        Assert.True(game.InScene("Sc0039"));
        Assert.True(game.RunUntil(() => Active("PropGrid")));
        // The bag shows three of prop 2.
        Assert.Equal("3", Game.Text("PropGrid/Prop2/pNum"));
        Assert.Equal("茅台酒", Game.Text("PropGrid/Prop2/propName"));
        Assert.Equal("折耳根", Game.Text("PropGrid/Prop5/propName"));
        // Prop 6 is not held, so its cell is hidden.
        Assert.False(Active("PropGrid/Prop6"));
        game.Do("send OnGoHome");
        Assert.True(game.InScene("Sc0003"));
    }
}
