/*
 * Fades or restores the entries of a four-page achievement panel according to per-achievement
 * counters held as static members of SocialGaming. Each page object in achPageEntriesList has
 * three child groups: a name column at child 0, a medal column at child 1 and a text column at
 * child 2. Each group holds up to ten children named Text_01 to Text_10 or Medal_01 to Medal_10.
 * Every matched child keeps its red, green and blue values and only has its alpha set: 1 when its
 * counter is above zero and 0.5 when it is exactly zero. Because the result depends only on the
 * counters, the method can be run again at any time to refresh the panel.
 */
using UnityEngine;

public partial class LoopHandler : MonoBehaviour
{
	/// <summary>
	/// Walks pages 0 to 3 in turn, and within each page visits the name, medal and text groups in
	/// that order, matching every child by its exact GameObject name. The order does not affect the
	/// result, because each child's alpha depends only on one counter and not on anything set
	/// earlier. The method needs achPageEntriesList to index at least four pages, and each page to
	/// have at least three children, or the GetChild and list lookups throw. Children whose names
	/// match no branch, such as a Text_11, are left as they are.
	/// </summary>
	private void UpdateAchievementsUI()
	{
		// These working references are reassigned at the start of every page region, so the null
		// initial values are never read. Only the latest page's groups are held at any one time.
		Transform achEntry = null;
		Transform achEntryName = null;
		Transform achEntryMedal = null;
		Transform achEntryText = null;
		// Shared by the name-group loop and the text-group loop of every page. Each loop
		// overwrites it for every child before reading it, so a value left over from an earlier
		// child or page is never used.
		TextMesh achEntryText_TM = null;
		SpriteRenderer achEntryMedal_SR = null;

		#region Page 1

		// Page 1 reads children by sibling index, not by name, so the hierarchy must keep the name
		// group first, the medal group second and the text group third. Swapping them would point
		// the SpriteRenderer lookup at a text group and the TextMesh lookup at a medal group.
		achEntryName = achPageEntriesList[0].GetChild(0);
		achEntryMedal = achPageEntriesList[0].GetChild(1);
		achEntryText = achPageEntriesList[0].GetChild(2);

		// Enumerating a Transform visits only its direct children, so TextMesh objects nested one
		// level deeper are not reached. Page 1 name mapping by slot: 01 to 03 are ARCADE_W1_1 to
		// ARCADE_W1_3, 04 is ARCADE_W1_BOSS_DEFEATED, 05 to 07 are ARCADE_W2_1 to ARCADE_W2_3, 08
		// is ARCADE_W2_BOSS_DEFEATED, and 09 and 10 are ARCADE_W3_1 and ARCADE_W3_2.
		foreach(Transform entry in achEntryName)
		{
			// Each child of this group must carry a TextMesh. A child that matches one of the
			// names below but has no TextMesh makes the later color access throw. A child with an
			// unmatched name is never touched, so it needs no component.
			achEntryText_TM = entry.GetComponent<TextMesh>();

			// String equality here is exact and case-sensitive. A child renamed to "text_01" or
			// "Text_1" would fall through every branch and keep whatever alpha it already had.
			if(entry.gameObject.name == "Text_01")
			{
				// Any positive count counts as earned. For example, a counter of 1 or of 7 both
				// give alpha 1, so the panel shows earned or not earned and never how many times.
				if(SocialGaming.ARCADE_W1_1_COMPLETE > 0)
				{
					// Color is a struct and TextMesh.color hands back a copy, so the alpha cannot
					// be changed in place. A new Color is built from the current red, green and
					// blue values and assigned back. For example, (1, 0.8, 0, 0.5) becomes (1,
					// 0.8, 0, 1).
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_1_COMPLETE == 0)
				{
					// Alpha 0.5 draws the entry half transparent. A negative counter satisfies
					// neither this test nor the one above, so in that case the entry keeps its
					// previous alpha unchanged.
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.ARCADE_W1_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.ARCADE_W1_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04") //boss defeated
			{
				// Slot 04 follows the three ARCADE_W1 stage counters and reads the W1 boss
				// counter. The same pattern repeats for W2 at slot 08 and, on page 2, for W3 at
				// slot 02 and W4 at slot 06.
				if(SocialGaming.ARCADE_W1_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				// Slots 05 to 07 move on to the ARCADE_W2 stage counters. The W2 block therefore
				// starts at slot 05, four slots after W1, which keeps each world's three stages
				// and boss together.
				if(SocialGaming.ARCADE_W2_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				if(SocialGaming.ARCADE_W2_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.ARCADE_W2_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08") //boss defeated
			{
				if(SocialGaming.ARCADE_W2_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				// Only the first two ARCADE_W3 stages fit on page 1. ARCADE_W3_3 and the W3 boss
				// continue as slots 01 and 02 on page 2, so editing W3 entries means touching both
				// page regions.
				if(SocialGaming.ARCADE_W3_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.ARCADE_W3_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		// The medal group uses the same slot-to-counter mapping as the name group, but keys on
		// Medal_ names and changes a SpriteRenderer. As a result, Medal_05 and Text_05 on page 1
		// always fade or brighten together, because both read ARCADE_W2_1_COMPLETE.
		foreach(Transform entry in achEntryMedal)
		{
			// Each medal child matched below must have a SpriteRenderer, or reading its color
			// throws. As with the text groups, the alpha is the only channel changed.
			achEntryMedal_SR = entry.GetComponent<SpriteRenderer>();

			if(entry.gameObject.name == "Medal_01")
			{
				if(SocialGaming.ARCADE_W1_1_COMPLETE > 0)
				{
					// Worked case: with ARCADE_W1_1_COMPLETE at 2 and a medal sprite tinted (0.9,
					// 0.9, 0.9, 0.5), the sprite becomes (0.9, 0.9, 0.9, 1), so the tint is kept
					// and only its opacity changes.
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_1_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_02")
			{
				if(SocialGaming.ARCADE_W1_2_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_2_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_03")
			{
				if(SocialGaming.ARCADE_W1_3_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_3_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_04")
			{
				// Medal_04 is tied to ARCADE_W1_BOSS_DEFEATED, matching Text_04 in the name and
				// text groups. Any change to this pairing must be made in all three loops of page
				// 1, or the columns disagree.
				if(SocialGaming.ARCADE_W1_BOSS_DEFEATED > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_BOSS_DEFEATED == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_05")
			{
				if(SocialGaming.ARCADE_W2_1_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_1_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_06")
			{
				if(SocialGaming.ARCADE_W2_2_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_2_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_07")
			{
				if(SocialGaming.ARCADE_W2_3_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_3_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_08")
			{
				if(SocialGaming.ARCADE_W2_BOSS_DEFEATED > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_BOSS_DEFEATED == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_09")
			{
				if(SocialGaming.ARCADE_W3_1_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_1_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_10")
			{
				if(SocialGaming.ARCADE_W3_2_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_2_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}

		}

		// The third group reuses the Text_01 to Text_10 names and the exact mapping of the name
		// group. Names only need to be unique within one group, because each group is enumerated
		// separately and the loops never see each other's children.
		foreach(Transform entry in achEntryText)
		{
			// Overwrites the shared TextMesh reference left by the name loop. From here on, only
			// children of the page's third group are modified.
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				// Same earned test as the name column for this slot. Keeping the two checks
				// identical is what makes the name and the text of an entry share one opacity.
				if(SocialGaming.ARCADE_W1_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.ARCADE_W1_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.ARCADE_W1_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04") //boss defeated
			{
				if(SocialGaming.ARCADE_W1_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W1_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.ARCADE_W2_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				if(SocialGaming.ARCADE_W2_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.ARCADE_W2_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08") //boss defeated
			{
				if(SocialGaming.ARCADE_W2_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W2_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.ARCADE_W3_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.ARCADE_W3_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		#endregion

		#region Page 2 

		// Page 2 uses the second list entry, with the same fixed child layout as page 1. If the
		// list holds fewer than two items, the lookup throws and no later page is updated.
		achEntryName = achPageEntriesList[1].GetChild(0);
		achEntryMedal = achPageEntriesList[1].GetChild(1);
		achEntryText = achPageEntriesList[1].GetChild(2);

		// Page 2 name mapping by slot: 01 is ARCADE_W3_3, 02 is ARCADE_W3_BOSS_DEFEATED, 03 to 05
		// are ARCADE_W4_1 to ARCADE_W4_3, 06 is ARCADE_W4_BOSS_DEFEATED, and 07 to 10 are
		// INFINITY_WHITE_BELT, INFINITY_YELLOW_BELT, INFINITY_ORANGE_BELT and INFINITY_GREEN_BELT.
		foreach(Transform entry in achEntryName)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				// Slot numbering restarts at 01 on each page, so Text_01 here is a different
				// achievement from Text_01 on page 1. The page is fixed by which list entry the
				// loop enumerates, not by the child's name.
				if(SocialGaming.ARCADE_W3_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")//boss defeated
			{
				if(SocialGaming.ARCADE_W3_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.ARCADE_W4_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				if(SocialGaming.ARCADE_W4_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.ARCADE_W4_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")//boss defeated
			{
				if(SocialGaming.ARCADE_W4_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				// From slot 07 the counters switch from the ARCADE set to the INFINITY belt set.
				// Each belt has its own counter and is tested on its own, so the white belt at
				// zero does not hide a yellow belt that is above zero.
				if(SocialGaming.INFINITY_WHITE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_WHITE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.INFINITY_YELLOW_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_YELLOW_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.INFINITY_ORANGE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_ORANGE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.INFINITY_GREEN_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_GREEN_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		// The page 2 medal loop mirrors the page 2 name mapping slot for slot, with Medal_01 on
		// ARCADE_W3_3_COMPLETE through Medal_10 on INFINITY_GREEN_BELT.
		foreach(Transform entry in achEntryMedal)
		{
			achEntryMedal_SR = entry.GetComponent<SpriteRenderer>();

			if(entry.gameObject.name == "Medal_01")
			{
				if(SocialGaming.ARCADE_W3_3_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_3_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_02")
			{
				// Medal_02 reads the W3 boss counter here, unlike page 1, where Medal_02 reads
				// ARCADE_W1_2_COMPLETE. A medal's counter depends on both its name and its page.
				if(SocialGaming.ARCADE_W3_BOSS_DEFEATED > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_BOSS_DEFEATED == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_03")
			{
				if(SocialGaming.ARCADE_W4_1_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_1_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_04")
			{
				if(SocialGaming.ARCADE_W4_2_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_2_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_05")
			{
				if(SocialGaming.ARCADE_W4_3_COMPLETE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_3_COMPLETE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_06")
			{
				if(SocialGaming.ARCADE_W4_BOSS_DEFEATED > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_BOSS_DEFEATED == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_07")
			{
				// Medal_07 to Medal_10 use the four INFINITY belt counters that also drive Text_07
				// to Text_10 on this page.
				if(SocialGaming.INFINITY_WHITE_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_WHITE_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_08")
			{
				if(SocialGaming.INFINITY_YELLOW_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_YELLOW_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_09")
			{
				if(SocialGaming.INFINITY_ORANGE_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_ORANGE_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_10")
			{
				if(SocialGaming.INFINITY_GREEN_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_GREEN_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}

		}

		// The text group of page 2 repeats the name-group branches unchanged. Each Text_ slot on
		// this page therefore updates two TextMesh objects, one in each group, to the same alpha.
		foreach(Transform entry in achEntryText)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				if(SocialGaming.ARCADE_W3_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")//boss defeated
			{
				if(SocialGaming.ARCADE_W3_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W3_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.ARCADE_W4_1_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_1_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				if(SocialGaming.ARCADE_W4_2_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_2_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.ARCADE_W4_3_COMPLETE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_3_COMPLETE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")//boss defeated
			{
				if(SocialGaming.ARCADE_W4_BOSS_DEFEATED > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.ARCADE_W4_BOSS_DEFEATED == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				// With INFINITY_WHITE_BELT at 0, this text child is set to alpha 0.5. It returns
				// to 1 on the first refresh after the counter becomes positive.
				if(SocialGaming.INFINITY_WHITE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_WHITE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.INFINITY_YELLOW_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_YELLOW_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.INFINITY_ORANGE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_ORANGE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.INFINITY_GREEN_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_GREEN_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}



		#endregion

		#region Page 3 

		// Page 3 uses the third list entry. Its three groups follow the same index layout, so any
		// reordering of a page's children breaks every page alike.
		achEntryName = achPageEntriesList[2].GetChild(0);
		achEntryMedal = achPageEntriesList[2].GetChild(1);
		achEntryText = achPageEntriesList[2].GetChild(2);

		// Page 3 name mapping by slot: 01 to 03 are INFINITY_BLUE_BELT, INFINITY_BROWN_BELT and
		// INFINITY_BLACK_BELT, completing the belt set begun at page 2 slot 07. Slots 04 to 10 are
		// PANIC_10T, PANIC_25T, PANIC_50T, PANIC_100T, PANIC_150T, PANIC_300T and PANIC_500T.
		foreach(Transform entry in achEntryName)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				if(SocialGaming.INFINITY_BLUE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLUE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.INFINITY_BROWN_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BROWN_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.INFINITY_BLACK_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLACK_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				// Each PANIC_ member is checked independently. The code does not infer a lower
				// tier from a higher one, so PANIC_500T above zero with PANIC_10T at zero shows
				// slot 10 earned and slot 04 faded.
				if(SocialGaming.PANIC_10T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_10T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.PANIC_25T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_25T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				if(SocialGaming.PANIC_50T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_50T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.PANIC_100T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_100T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.PANIC_150T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_150T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.PANIC_300T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_300T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.PANIC_500T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_500T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		// The page 3 medals follow the page 3 name mapping: Medal_01 to Medal_03 use the three
		// remaining belt counters, and Medal_04 to Medal_10 use the seven PANIC_ counters in the
		// same order as the text slots.
		foreach(Transform entry in achEntryMedal)
		{
			achEntryMedal_SR = entry.GetComponent<SpriteRenderer>();

			if(entry.gameObject.name == "Medal_01")
			{
				if(SocialGaming.INFINITY_BLUE_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLUE_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_02")
			{
				if(SocialGaming.INFINITY_BROWN_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BROWN_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_03")
			{
				if(SocialGaming.INFINITY_BLACK_BELT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLACK_BELT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_04")
			{
				// Medal_04 on this page pairs with PANIC_10T. The same child name on pages 1, 2
				// and 4 is bound to ARCADE_W1_BOSS_DEFEATED, ARCADE_W4_2_COMPLETE and
				// HITS_COMBO_MASTER respectively.
				if(SocialGaming.PANIC_10T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_10T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_05")
			{
				if(SocialGaming.PANIC_25T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_25T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_06")
			{
				if(SocialGaming.PANIC_50T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_50T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_07")
			{
				if(SocialGaming.PANIC_100T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_100T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_08")
			{
				if(SocialGaming.PANIC_150T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_150T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_09")
			{
				if(SocialGaming.PANIC_300T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_300T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_10")
			{
				if(SocialGaming.PANIC_500T > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.PANIC_500T == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}

		}

		// The text group of page 3 is kept in step with the name group, from INFINITY_BLUE_BELT at
		// Text_01 to PANIC_500T at Text_10.
		foreach(Transform entry in achEntryText)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				if(SocialGaming.INFINITY_BLUE_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLUE_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.INFINITY_BROWN_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BROWN_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.INFINITY_BLACK_BELT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.INFINITY_BLACK_BELT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				// Same zero and positive split as every other slot. A PANIC_10T of exactly 0 fades
				// to 0.5, any positive value gives 1, and a negative value leaves the alpha
				// untouched.
				if(SocialGaming.PANIC_10T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_10T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.PANIC_25T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_25T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				if(SocialGaming.PANIC_50T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_50T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.PANIC_100T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_100T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.PANIC_150T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_150T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.PANIC_300T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_300T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.PANIC_500T > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.PANIC_500T == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		#endregion

		#region Page 4

		// Page 4 is the last page read, from the fourth list entry. Entries past index 3, if the
		// list has any, are never visited by this method.
		achEntryName = achPageEntriesList[3].GetChild(0);
		achEntryMedal = achPageEntriesList[3].GetChild(1);
		achEntryText = achPageEntriesList[3].GetChild(2);

		// Page 4 name mapping by slot: 01 to 05 are HITS_COMBO_NOVICE, HITS_COMBO_ADVANCE,
		// HITS_COMBO_EXPERT, HITS_COMBO_MASTER and HITS_COMBO_GOD, and 06 to 10 are
		// COMBO_MAKER_NOVICE, COMBO_MAKER_ADVANCE, COMBO_MAKER_EXPERT, COMBO_MAKER_MASTER and
		// COMBO_MAKER_GOD.
		foreach(Transform entry in achEntryName)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				if(SocialGaming.HITS_COMBO_NOVICE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_NOVICE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.HITS_COMBO_ADVANCE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_ADVANCE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.HITS_COMBO_EXPERT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_EXPERT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				if(SocialGaming.HITS_COMBO_MASTER > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_MASTER == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.HITS_COMBO_GOD > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_GOD == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				// Slot 06 starts the COMBO_MAKER series, which uses the same five suffixes as the
				// HITS_COMBO series in slots 01 to 05. The two series never share a counter.
				if(SocialGaming.COMBO_MAKER_NOVICE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_NOVICE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.COMBO_MAKER_ADVANCE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_ADVANCE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.COMBO_MAKER_EXPERT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_EXPERT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.COMBO_MAKER_MASTER > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_MASTER == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				if(SocialGaming.COMBO_MAKER_GOD > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_GOD == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		// The page 4 medals use the same ten counters as the page 4 names, so Medal_01 to Medal_05
		// follow HITS_COMBO and Medal_06 to Medal_10 follow COMBO_MAKER.
		foreach(Transform entry in achEntryMedal)
		{
			achEntryMedal_SR = entry.GetComponent<SpriteRenderer>();

			if(entry.gameObject.name == "Medal_01")
			{
				if(SocialGaming.HITS_COMBO_NOVICE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_NOVICE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_02")
			{
				if(SocialGaming.HITS_COMBO_ADVANCE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_ADVANCE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_03")
			{
				if(SocialGaming.HITS_COMBO_EXPERT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_EXPERT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_04")
			{
				// With HITS_COMBO_MASTER at 4, Medal_04 gets alpha 1 even if HITS_COMBO_EXPERT is
				// still 0. Every tier is shown from its own counter alone.
				if(SocialGaming.HITS_COMBO_MASTER > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_MASTER == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_05")
			{
				if(SocialGaming.HITS_COMBO_GOD > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_GOD == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_06")
			{
				if(SocialGaming.COMBO_MAKER_NOVICE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_NOVICE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_07")
			{
				if(SocialGaming.COMBO_MAKER_ADVANCE > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_ADVANCE == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_08")
			{
				if(SocialGaming.COMBO_MAKER_EXPERT > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_EXPERT == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_09")
			{
				if(SocialGaming.COMBO_MAKER_MASTER > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_MASTER == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Medal_10")
			{
				if(SocialGaming.COMBO_MAKER_GOD > 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_GOD == 0)
				{
					achEntryMedal_SR.color = new Color(achEntryMedal_SR.color.r, achEntryMedal_SR.color.g, achEntryMedal_SR.color.b, 0.5f);
				}
			}

		}

		// This is the last group handled. Once it finishes, all twelve groups across the four
		// pages have been swept, and every matched child reflects the current counters.
		foreach(Transform entry in achEntryText)
		{
			achEntryText_TM = entry.GetComponent<TextMesh>();

			if(entry.gameObject.name == "Text_01")
			{
				if(SocialGaming.HITS_COMBO_NOVICE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_NOVICE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_02")
			{
				if(SocialGaming.HITS_COMBO_ADVANCE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_ADVANCE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_03")
			{
				if(SocialGaming.HITS_COMBO_EXPERT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_EXPERT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_04")
			{
				if(SocialGaming.HITS_COMBO_MASTER > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_MASTER == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_05")
			{
				if(SocialGaming.HITS_COMBO_GOD > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.HITS_COMBO_GOD == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_06")
			{
				if(SocialGaming.COMBO_MAKER_NOVICE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_NOVICE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_07")
			{
				if(SocialGaming.COMBO_MAKER_ADVANCE > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_ADVANCE == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_08")
			{
				if(SocialGaming.COMBO_MAKER_EXPERT > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_EXPERT == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if (entry.gameObject.name == "Text_09")
			{
				if(SocialGaming.COMBO_MAKER_MASTER > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_MASTER == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}
			else if(entry.gameObject.name == "Text_10")
			{
				// The final branch handles Text_10 of page 4 through COMBO_MAKER_GOD. Adding an
				// eleventh slot would need new branches in all three loops of the chosen page,
				// because unmatched names are skipped.
				if(SocialGaming.COMBO_MAKER_GOD > 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 1);
				}
				else if(SocialGaming.COMBO_MAKER_GOD == 0)
				{
					achEntryText_TM.color = new Color(achEntryText_TM.color.r, achEntryText_TM.color.g, achEntryText_TM.color.b, 0.5f);
				}
			}


		}

		#endregion
	}
}
