/*
 * Handles hits made by a stickman's limb "Hammer" collider: damage, blocks, visual stickers,
 * sounds and impact sounds for surface materials. FixedUpdate tracks how far the hammer moved in
 * the last physics step, and that distance is the strength of any hit. OnCollisionEnter2D applies
 * a hit only while punchFlag is armed. After a hit it disarms both this hammer and its paired
 * hammer on the opposite limb, and FixedUpdate re-arms them 0.5 s later. Material impact sounds
 * are chosen separately, on every collision, from the same step distance.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UpdatePunch : MonoBehaviour {
	/// <summary>
	/// Cleared when this hammer blocks or is blocked, and set again together with punchFlag after
	/// the 0.5 s cooldown.
	/// </summary>
	public bool blockFlag;
	/// <summary>
	/// Time of this hammer's last hit or block; the cooldown is measured from it.
	/// </summary>
	public float timer;
	/// <summary>
	/// Hammer on the opposite arm or leg of the same body. It is disarmed together with this one,
	/// so a hit puts both limbs of the pair on cooldown.
	/// </summary>
	private UpdatePunch seqHammer;
	private Vector2 punchForce;
	private bool punchFlag;
	private bool punchFlagEffect;
	private float punchEffectTimer;
	/// <summary>
	/// This hammer's displacement during the last physics step, used as its hit velocity.
	/// </summary>
	private Vector2 deltaPos;
	private Vector2 oldPos;
	private Effects effects;
	private UpdateSndSource audioSrc;
	
	public virtual void Start () {
		// The sibling hammer is found by a path built from the grandparent's name. Only the four
		// limb names below assign seqHammer.
		if (transform.parent.gameObject.name == "RForearm") {
			seqHammer = (UpdatePunch) GameObject.Find((((transform.parent.parent.gameObject.name) + "/LForearm") + "/Hammer")).GetComponent(typeof(UpdatePunch));
		}
		if (transform.parent.gameObject.name == "LForearm") {
			seqHammer = (UpdatePunch) GameObject.Find((((transform.parent.parent.gameObject.name) + "/RForearm") + "/Hammer")).GetComponent(typeof(UpdatePunch));
		}
		if (transform.parent.gameObject.name == "RLeg") {
			seqHammer = (UpdatePunch) GameObject.Find((((transform.parent.parent.gameObject.name) + "/LLeg") + "/Hammer")).GetComponent(typeof(UpdatePunch));
		}
		if (transform.parent.gameObject.name == "LLeg") {
			seqHammer = (UpdatePunch) GameObject.Find((((transform.parent.parent.gameObject.name) + "/RLeg") + "/Hammer")).GetComponent(typeof(UpdatePunch));
		}
		punchFlag = true;
		punchFlagEffect = true;
		punchEffectTimer = Time.time;
		timer = Time.time;
		effects = (Effects) GameObject.Find("GameController").GetComponent(typeof(Effects));
	}
	
	public virtual void FixedUpdate ()
	{
		// Re-arms hits and blocks 0.5 s after the last hit or block.
		if (Time.time - timer > 0.5f) {
			punchFlag = true;
			blockFlag = true;
		}
		if (Time.time > punchEffectTimer) {
			punchFlagEffect = true;
		}
		// Sampled each physics step, so deltaPos is the movement over one FixedUpdate and not one
		// frame.
		deltaPos = new Vector2(transform.position.x, transform.position.y) - oldPos;
		oldPos = new Vector2(transform.position.x, transform.position.y);
	}
	
	public virtual void OnCollisionEnter2D (Collision2D coll)
	{
		if (Globals.collisionsEnabled) {
			float colPunch;
			float power;
			float colAngle;
			float colPunchScale;
			float crashBgAngle;
			bool scriptFlag = false;
			bool specialFlag = false;
			// The push has a fixed magnitude of 600 along the hammer's direction of motion,
			// whatever its speed.
			punchForce = deltaPos.normalized * 600;
			// Step length is scaled by 0.0166 / fixedDeltaTime, which normalizes to a step of
			// about 60 Hz. For example, a 0.3 move with fixedDeltaTime 0.02 gives 0.3 × 0.83 ≈
			// 0.249, which falls in the medium tier.
			colPunch = Mathf.Abs(Vector2.Distance(Vector2.zero, deltaPos)) * (0.0166f / Time.fixedDeltaTime);
			colAngle = 0;
			if (coll.collider.transform.root.gameObject.name.Equals("Player1")) {
				// Stickers on Player1 are rotated 180° so they face the other way from those on
				// Player2.
				colAngle = 180.0f;
			}
			if (coll.collider.transform.root.gameObject.name.Equals("Player2")) {
				colAngle = 0;
			}
			Stickman colStickman = (Stickman) coll.transform.root.GetComponent(typeof(Stickman));
			Stickman me = (Stickman) transform.root.GetComponent(typeof(Stickman));
			colPunchScale = 1.0f;
			power = 1.0f;
			// For bots and the boss, a positive difficulty sets the damage multiplier. The boss
			// then overrides it with damage 3 and a threefold explosion.
			if (me.type.Equals("Bot") || me.type.Equals("Boss")) {
			if (Globals.difficulty > 0) {
				power = Globals.difficulty;
if (me.type.Equals("Boss")) {
						power = 3.0f;
						colPunchScale = 3.0f;
}
			}
			}
			// When the target is the boss, damage, blood and the strong-hit effects are
			// suppressed. Only hitting the boss's "Window" collider has an effect, which is to
			// crack it.
			if (coll.transform.root.GetComponent(typeof(Stickman)) && ((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).type.Equals("Boss")) {
				scriptFlag = true;
				if (coll.collider.gameObject.name.Equals("Window")) {
					specialFlag = true;
				}
			}
			// Body hits need a stickman target, no "ColliderDisabled" tag on either side, and an
			// armed hammer. Whatever happens inside, both hammers of the pair are disarmed at the
			// end of this block.
			if (colStickman && coll.gameObject.tag != "ColliderDisabled" && gameObject.tag != "ColliderDisabled" && punchFlag) {
				print("colStickman : " + colStickman);
				// Skips only bot-on-bot contact; any pairing that includes a non-bot goes on.
				if (!colStickman.type.Equals("Bot") || !me.type.Equals("Bot")) {
				if (colStickman.state.Equals("Alive") && me.state.Equals("Alive")) {
					// Hammer against hammer is a block. Both hammers lose blockFlag, the other
					// hammer's cooldown restarts, and equal and opposite forces push the target
					// limb and this limb apart.
					if (coll.collider.gameObject.name.Equals("Hammer")) {
						print("punchPower : " + power);
						Effects.PlaySound(effects.block[0], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
						if (Globals.levelNum == 7) {
							Effects.PlaySound(effects.underwaterBubblesSnd[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 0.6f);
						}
						((UpdatePunch) coll.collider.gameObject.GetComponent(typeof(UpdatePunch))).blockFlag = false;
						((UpdatePunch) coll.collider.gameObject.GetComponent(typeof(UpdatePunch))).timer = Time.time;
						blockFlag = false;
						coll.gameObject.rigidbody2D.AddForceAtPosition(punchForce * 6.0f, coll.contacts[0].point);
						transform.parent.rigidbody2D.AddForceAtPosition(-punchForce * 6.0f, coll.contacts[0].point);
						Effects.CreateSticker(effects.stickerBlockSpr, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 1, Vector2.Angle(Vector2.right, new Vector2(transform.position.x, transform.position.y) - new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y)));
					} else {
						// A hammer that didn't move in the last step (colPunch 0) does nothing
						// here except start the cooldown.
						if (colPunch > 0) {
							// Tiers: up to 0.15 is a weak hit for 0.02 × power life, up to 0.25 is
							// 0.04 × power, and above 0.25 is 0.08 × power with extra effects. For
							// example, power 3 on a strong hit removes 0.24 life.
							if (colPunch > 0 && colPunch <= 0.15f && !scriptFlag) {
								Effects.PlaySound(effects.weakKick[0], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
								((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life = ((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life - 0.02f * power;
								if (Globals.levelNum == 7) {
									Effects.PlaySound(effects.underwaterBubblesSnd[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 0.4f);
								}
							}
							if (colPunch > 0.15f && colPunch <= 0.25f && !scriptFlag) {
								Effects.PlaySound(effects.weakKick[1], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
								((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life = ((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life - 0.04f * power;
								if (Globals.levelNum == 7) {
									Effects.PlaySound(effects.underwaterBubblesSnd[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 0.7f);
								}
							}
							if (colPunch > 0.25f) {
								// A strong hit on the boss window cracks it and places crash
								// stickers, even though scriptFlag blocks normal damage.
								if (specialFlag) {
									((BossCabin) coll.collider.GetComponent(typeof(BossCabin))).Crack();
									crashBgAngle = UnityEngine.Random.Range(-25.0f, 25.0f);
									Effects.CreateSticker(effects.stickerCrashBg, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 2, crashBgAngle + colAngle);
									Effects.CreateSticker(effects.stickerCrash, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, crashBgAngle + UnityEngine.Random.Range(-5.0f, 5.0f) + colAngle);
								}
							}
							if (colPunch > 0.25f) {
								if (!scriptFlag) {
									((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life = ((Stickman) coll.transform.root.GetComponent(typeof(Stickman))).life - 0.08f * power;
									// Both crash stickers share one random base angle, so the
									// foreground sticker stays within ±5° of its background.
									crashBgAngle = UnityEngine.Random.Range(-25.0f, 25.0f);
									Effects.CreateSticker(effects.stickerCrashBg, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 2, crashBgAngle + colAngle);
									Effects.CreateSticker(effects.stickerCrash, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, crashBgAngle + UnityEngine.Random.Range(-5.0f, 5.0f) + colAngle);
									Effects.PlaySound(effects.crackBone[UnityEngine.Random.Range(0, 4)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0.15f, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
									Effects.PlaySound(effects.strongKickSnd01, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
									if (Globals.levelNum == 7) {
										Effects.PlaySound(effects.underwaterBubblesSnd[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), 1.0f);
									}
									if (Settings.vibro) {
										StartCoroutine(Effects.Vibrate(0.14f));
									}
									print("CRASH   " + "deltaPos: " + deltaPos + "   Ударил: " + transform.root.gameObject.name + "    Конечность:  " + transform.parent.gameObject.name);
								}
							} else {
								// On hits of 0.25 or less, only the head gets a sticker.
								if (coll.collider.gameObject.name.Equals("Head")) {
									Effects.CreateSticker(effects.stickerHead, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 1, UnityEngine.Random.Range(-25.0f, 25.0f) + colAngle);
								}
							}
							if (!scriptFlag) {
								Effects.CreateBlood(effects.bloodSpr, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y));
								Effects.AddPainPoint(effects.painSpr, new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), coll.gameObject);
							}
							// The target's velocity is zeroed before the push, so the push doesn't
							// add to motion it already had.
							coll.gameObject.rigidbody2D.velocity = Vector2.zero;
							coll.gameObject.rigidbody2D.AddForceAtPosition(punchForce * 6.0f, coll.contacts[0].point);
							// Radius 2 and force 500, tripled for the boss.
							Effects.CreateExplosion(coll.contacts[0].point, 2.0f, 500.0f * colPunchScale, 0);
						}
					}
				}
				}
				// Assumes seqHammer was found in Start.
				seqHammer.punchFlag = false;
				seqHammer.timer = Time.time;
				punchFlag = false;
				timer = Time.time;
			}
			MaterialType materialType;
			float punchK;
			// Runs on every collision while collisions are enabled, whether or not the hammer is
			// armed. The surface code picks a scale, a threshold and the sounds; codes without a
			// branch produce nothing.
			if (coll.gameObject.GetComponent("MaterialType")) {
				materialType = (MaterialType) coll.gameObject.GetComponent("MaterialType");
				if (materialType.type == 1) {
					// punchK is step length times a per-material factor, rate-normalized and
					// clamped to 1, and it also scales the volume. For example, a 0.1 step at 60
					// Hz gives wood 0.2, which is silent, and concrete 0.4, which plays at 0.4 ×
					// loudSound.
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 2.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						Effects.CreateDust(effects.woodDustSpr, new Color(110, 99, 92), new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), punchK);
						Effects.PlaySound(effects.woodImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 2) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 3.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.15f) {
						Effects.PlaySound(effects.plasticImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 3) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 3.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.05f) {
						Effects.PlaySound(effects.metalImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 4) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 4.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						Effects.CreateDust(effects.concreteDustSpr, new Color(255, 255, 255), new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), punchK);
						Effects.PlaySound(effects.concreteImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 5) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 4.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						Effects.PlaySound(effects.concreteImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
						// This surface plays a concrete impact sound and a bubble sound together.
						Effects.PlaySound(effects.underwaterBubblesSnd[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 6) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 4.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						Effects.PlaySound(effects.grassImpact[UnityEngine.Random.Range(0, 3)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 8) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 4.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						// Only two sound variants here, indices 0 and 1.
						Effects.PlaySound(effects.metalHardImpact[UnityEngine.Random.Range(0, 2)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
				if (materialType.type == 9) {
					punchK = Vector2.Distance(Vector2.zero, deltaPos) * 4.0f;
					punchK *= 0.0166f / Time.fixedDeltaTime;
					if (punchK > 1.0f) {
						punchK = 1.0f;
					}
					if (punchK > 0.25f) {
						Effects.PlaySound(effects.dirtImpactSnd[UnityEngine.Random.Range(0, 2)], new Vector2(coll.contacts[0].point.x, coll.contacts[0].point.y), 0, UnityEngine.Random.Range(0.8f, 1.2f), punchK * Globals.loudSound);
					}
				}
			}
		}
	}
	
	public virtual void OnCollisionExit2D (Collision2D coll)
	{
	}
	
	public virtual void OnCollisionStay2D (Collision2D coll)
	{
		// Draws a green cross 0.2 units wide at each contact point, at z = -5, as a debug line.
		int i;
		i = 0;
		for (; i < coll.contacts.Length; ++i) {
			Debug.DrawLine(new Vector3((coll.contacts[i].point.x - 0.1f), coll.contacts[i].point.y, -5), new Vector3((coll.contacts[i].point.x + 0.1f), coll.contacts[i].point.y, -5), Color.green);
			Debug.DrawLine(new Vector3(coll.contacts[i].point.x, (coll.contacts[i].point.y - 0.1f), -5), new Vector3(coll.contacts[i].point.x, (coll.contacts[i].point.y + 0.1f), -5), Color.green);
		}
	}
}
