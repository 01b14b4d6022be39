/*
 * Covers three separate pieces. The first parses a base64 public key into RSA modulus and
 * exponent. The second checks the XcodeSDK wrappers, whose calls land in the host's Seen record
 * except on an editor platform. The third is BallBounce, which squashes a MegaStretch while the
 * ball is below ground.
 */
using System;
using UnityEngine;
using Xunit;

public class OtherTests : SceneTest {
	[Fact]
	public void SimpleParseASN1ReadsTheModulusAndExponentOfAPublicKey () {
		// A fresh 1024-bit key is exported as SubjectPublicKeyInfo in base64, and the parsed parts
		// are compared with the key's own parameters.
		using (System.Security.Cryptography.RSA key = System.Security.Cryptography.RSA.Create(1024)) {
			System.Security.Cryptography.RSAParameters expected = key.ExportParameters(false);
			byte[] modulus = null, exponent = null;
			global::RSA.SimpleParseASN1(Convert.ToBase64String(key.ExportSubjectPublicKeyInfo()), ref modulus, ref exponent);
			// DER puts a zero byte before an integer whose top bit is set.
			Assert.Equal(0, modulus[0]);
			// The parser keeps that sign byte, so the remaining bytes must equal the exported
			// modulus.
			Assert.Equal(expected.Modulus, modulus[1..]);
			Assert.Equal(expected.Exponent, exponent);
		}
	}

	[Fact]
	public void XcodeCallsReachTheNativeFunctionsExceptInTheEditor () {
		string before = Seen();
		XcodeSDK.ShowMoreApps();
		XcodeSDK.HideMoreApps();
		XcodeSDK.JustHide();
		XcodeSDK.JustShow();
		XcodeSDK.JustStart();
		XcodeSDK.UpdatePromo();
		XcodeSDK.Rate();
		Assert.Equal(before + "_ShowMoreApp _HideMoreApp _JustHide _JustShow _JustStart _UpdatePromo _Rate ", Seen());
		// On OSXEditor the same calls add nothing to the record.
		Host.platform = RuntimePlatform.OSXEditor;
		before = Seen();
		XcodeSDK.ShowMoreApps();
		XcodeSDK.Rate();
		Assert.Equal(before, Seen());
	}

	[Fact]
	public void TheBallFallsSquashesOnTheGroundAndSpringsBack () {
		GameObject ball = new GameObject("ball");
		MegaStretch stretch = ball.AddComponent<MegaStretch>();
		MegaModifyObject modifier = ball.AddComponent<MegaModifyObject>();
		BallBounce bounce = Script<BallBounce>(ball, b => { b.radius = 2f; b.ground = 0f; b.py = 1f; });
		bool under = false, back = false;
		float lowest = 1f;
		// The loop ends on the first frame the ball is back above ground, or after 1500 frames.
		for (int frame = 0; frame < 1500 && !back; frame++) {
			// Falling 1 unit under gravity takes 0.45 s, 23 steps.
			Assert.True(under || frame < 25, "still falling at step " + frame);
			Host.Frame();
			Assert.True(ball.transform.position.y >= 0f);
			lowest = Math.Min(lowest, bounce.py);
			if (bounce.py < 0f) {
				under = true;
				Assert.Equal(0f, ball.transform.position.y);
				// While py is negative, the ball is held at y 0 and the stretch amount equals half
				// of py.
				Assert.Equal(bounce.py / 2f, stretch.amount, 5);
				Assert.True(modifier.enabled);
			} else if (under) {
				Host.Frame();
				Assert.Equal(0f, stretch.amount);
				Assert.False(modifier.enabled);
				Assert.Equal(bounce.py, ball.transform.position.y);
				back = true;
			}
		}
		Assert.True(back && lowest < -0.1f);
		Assert.True(bounce.vel > 0f);
	}
}
