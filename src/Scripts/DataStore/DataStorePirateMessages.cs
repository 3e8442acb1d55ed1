/*
 * Holds the full set of assistant and pirate messages. Each message is shown by two UI objects: a
 * row in the first ShipNetwork scroll tab and an item in the HUD message container. LoadData
 * rebuilds every message through BuildMsgs and AddMsg, where the list index equals the message
 * number, and then reapplies the saved issued, read, order and argument state. SaveData writes
 * that state back, using the ship rows' sibling positions as the order. IssueMsg reveals a
 * message, fills its placeholders, gives it the next order number and moves both of its boxes to
 * that position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DataStorePirateMessages : MonoBehaviour
{
    /// <summary>
    /// Counts issued but unread messages. In this class it is set only by LoadData from the saved
    /// rows, so IssueMsg and later Read changes do not alter it.
    /// </summary>
    public int UnreadCount = 0;

	/// <summary>
	/// Highest order number handed out so far, or -1 when no message is issued. IssueMsg increments
	/// it to get each new message's order and sibling position, and LoadData sets it to the largest
	/// saved order among issued messages.
	/// </summary>
	private int LastMsg = -1;
	/// <summary>
	/// Indexed by message number. AddMsg appends entries in the same sequence as their numbers, so
	/// PirateMessages[n] holds message n, and its two boxes carry ItemID n.
	/// </summary>
	private List<PirateMessage> PirateMessages;
    /// <summary>
    /// Static, so it is shared by every instance. The PirateMessage setters write it directly,
    /// which means loading values through those setters marks the store dirty until LoadData clears
    /// the flag at the end.
    /// </summary>
    private static bool isDirty = false;

    public static bool IsDirty => isDirty;

	// Tabs of ShipNetwork.TabScrollViews
	public enum PSCREENS
	{
		/// <summary>
		/// Index of the messages tab; the methods below address it with the literal 0 in
		/// TabScrollViews[0].
		/// </summary>
		MESSAGES = 0
	}

	// Ship dialogue panels (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES) and message numbers of IssueMsg
	public enum ID
	{
		TERRATOR_TARTARUS = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES.TERRATOR_WARNING_TARTARUS,
		TERRATOR_METIS = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES.TERRATOR_WARNING_METIS,
		TERRATOR_LELANTOS = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES.TERRATOR_WARNING_LELANTOS,
		WORLD_MAP_TUTORIAL = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES.TUTORIAL_WORLD_MAP,
		CONGRATS_GAME_COMPLETE_TELEPORT = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TYPES.GAME_COMPLETE_TELEPORT,
		/// <summary>
		/// These numeric members match BuildMsgs case numbers. 22 is the world map tutorial text,
		/// 59 to 61 are the Tartarus, Metis and Lelantos warnings, and 118 is the game complete
		/// teleport text, so these values can serve as message numbers.
		/// </summary>
		Mira_E5_CHANGE_LOCATION = 22,
		Mira_E24_TERRATOR_CORELLIA = 59,
		Mira_E24_TERRATOR_METIS = 60,
		Mira_E24_TERRATOR_ARETHUSA = 61,
		Mira_END1_PRECURSOR_PREDICTION = 118
	}

    /// <summary>
    /// Per-message state: the flags and arguments that SaveData persists, plus references to the
    /// two UI objects that AddMsg creates. Only Read, Issued and Pirate raise the outer dirty flag
    /// when set; Order, the boxes and the arguments change without marking anything.
    /// </summary>
    public class PirateMessage
	{
		private bool   read;
		private int    order;
		private bool   issued;
		private bool   pirate;
		private GameObject computerMsgBox;
		private GameObject gameMsgBox;
		private string arg1;
		private string arg2;
		private string arg3;

		/// <summary>
		/// LoadData counts a message as unread when it is issued and this is false; IssueMsg sets
		/// it from its read argument.
		/// </summary>
		public bool Read
		{
			get { return this.read; }
			set { this.read = value; isDirty = true; }
		}
		/// <summary>
		/// Position among issued messages, equal to the child index its boxes were moved to. For
		/// unissued messages it stays at its default of 0 after a rebuild.
		/// </summary>
		public int Order
		{
			get { return this.order; }
			set { this.order = value; }
		}
		public bool Issued
		{
			get { return this.issued; }
			set { this.issued = value; isDirty = true; }
		}
		public bool Pirate
		{
			get { return this.pirate; }
			set { this.pirate = value; isDirty = true; }
		}
		/// <summary>
		/// The ship network row, which AddMsg creates inactive. GameMsgBox below is the HUD copy of
		/// the same text.
		/// </summary>
		public GameObject ComputerMsgBox
		{
			get { return this.computerMsgBox; }
			set { this.computerMsgBox = value; }
		}
		public GameObject GameMsgBox
		{
			get { return this.gameMsgBox; }
			set { this.gameMsgBox = value; }
		}
		/// <summary>
		/// Arg1 to Arg3 fill the placeholders {0} to {2} through UpdateMsgWithArgs. When all three
		/// are empty strings, the built text is left untouched.
		/// </summary>
		public string Arg1
		{
			get { return this.arg1; }
			set { this.arg1 = value; }
		}
		public string Arg2
		{
			get { return this.arg2; }
			set { this.arg2 = value; }
		}
		public string Arg3
		{
			get { return this.arg3; }
			set { this.arg3 = value; }
		}
	}
	
	//-----------------------------------------
	void Awake()
	{
		// Publishes this instance through Globals so other components can reach the store; every
		// method here reaches the GUI, inventory and database objects the same way.
		Globals.DataStorePirateMessages = this;
	}

	//-----------------------------------------
	public PirateMessage GetMsg(int msg)
	{
		// Because message numbers are list indices, a number past the built list throws
		// ArgumentOutOfRangeException instead of returning null.
		return this.PirateMessages[msg];
	}

	//-----------------------------------------
	private void BuildMsgs()
	{
		// Walks message numbers upward from 0, choosing the text and pirate flag for each number,
		// and calls AddMsg once per number so the list index and the number stay equal. Numbers
		// without a case, such as 53 to 57, still get an entry with empty text to keep that
		// alignment. Case 119 ends the walk after appending one extra message per unknown
		// inventory item.
		string temp;
		bool pirate;

		this.PirateMessages = new List<PirateMessage>();
		// The issued count restarts at 0 because every rebuilt message begins unissued; LoadData
		// and IssueMsg count up from here.
		Globals.ShipNetwork.TabScrollViews[0].NetworkItemCount = 0;

		// The loop has no upper bound; it stops only through the check after the switch, when i
		// reaches 119.
		for (int i = 0; ; i++)
		{
			// Both values are reset on each pass, so a number with no case yields empty,
			// non-pirate text rather than the previous number's text.
			temp = "";
			pirate = false;

			switch (i)
			{
				// Dialogue slide texts may contain <br> breaks. Replacing them with spaces turns
				// multi-line panel text into a single log line, and the same replacement recurs
				// throughout the switch.
				case  0: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][1];                 temp = temp.Replace("<br>", " "); break;
				case  1: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][2];                                                                  temp = temp.Replace("<br>", " "); break;
				case  2: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][3];                                                                  temp = temp.Replace("<br>", " "); break;
				case  3: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][4];                                                                  temp = temp.Replace("<br>", " "); pirate = true; break;
				case  4: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][5];                                                                  temp = temp.Replace("<br>", " "); pirate = true; break;
				case  5: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[0][6];                                                                  temp = temp.Replace("<br>", " "); break;
				case  6: temp = Consts.UI_INFO.GAME_MSGS.PLAYING.WORLD_FIRST_TIME[0];
					break;
				case  7: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.WORLD_FIRST_TIME[1];
					break;
				case  8: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.WORLD_FIRST_TIME[2];
					break;
				case  9: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.WORLD_FIRST_TIME[3];
					break;
				case 10: temp = "My scanner just picked up <b>something extremely large</b> that isn't native to this planet. It is moving around through the ground at some speed and it seems protected by some kind of advanced force field. I can't scan any more data about it."; break;
				case 11: temp = "The backpack is too heavy. Find a teleporter to get back to the ship to empty it."; pirate = false; break;
				case 12: temp = "Warning! Health is low. Try to find <b>heart crystals</b> for treatment."; break;
				case 13: temp = "Warning! Oxygen is low, find an <b>Oxygen</b> Station to recharge the supply."; pirate = false; break;
				case 14: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.LIQUID_FIRST_TIME[0];
					break;
				case 15: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.LIQUID_FIRST_TIME[1];
					break;
				case 16: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.LIQUID_FIRST_TIME[2];
					break;
				case 17: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.LIQUID_FIRST_TIME[3];
					break;
				case 18: temp = "My Alien has found a <b>Mining Madness</b> crystal. Mining will be sped up for a limited time."; break;
				
			   // The order of cases in the switch has no effect; 109 is handled when i reaches
			   // 109, like any other number.
			   case 109: temp = "Some blocks are too hard to dig. The mining cursor will be <b>'red'</b> on blocks that can't be mined."; break;
				case 19: temp = "The jetpack is out of <b>fuel.</b> Fuel is generated when touching the ground."; pirate = false; break;
				case 20: temp = "My Alien has got stuck in a <b>web.</b> This will slow it down and damage it. Webs can be destroyed with the Pyroblaster and Glob Spitter."; break;
				case 21: temp = "Completing the puzzle has revealed a <b>chest</b>, let's see what is inside it."; break;  

				case 23: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_FIRST_TIME[0];
			break;
				case 24: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_FIRST_TIME[1];
					break;
				case 25: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_FIRST_TIME[2];
					break;
				case 26: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_FIRST_TIME[3];
					break;
				case 27: temp = "It seems these <b>tokens</b> are also weakening the force field protecting the \"Something\" every time I extract the codes from them."; break;
				case 28: temp = "If enough tokens are collected and brought to the ship, maybe the \"Something\" will finally be vulnerable to our <b>weapons</b> attack."; break;					

				case 29: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_ACTIVATE_TERRATOR[0];
			break;
				case 30: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_ACTIVATE_TERRATOR[1];
					break;
				case 31: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_ACTIVATE_TERRATOR[2];
					break;
				case 32: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.TOKEN_ACTIVATE_TERRATOR[3];
					break;

				case 33: temp = "The <b>force field</b> around this thing is preventing any damage being done to it."; break;

				case 34: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.PLANET_UNLOCKED[0];
					break;
				case 35: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.PLANET_UNLOCKED[1];
					break;
				case 36: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.PLANET_UNLOCKED[2];
					break;
				case 37: 
					temp = Consts.UI_INFO.GAME_MSGS.PLAYING.PLANET_UNLOCKED[3];
					break;

				// Appends messages 119, 120 and so on directly, one for each inventory item not
				// yet known, scanning every type and every item of that type. For example, if type
				// 0 has one unknown item and type 2 has two, they become messages 119, 120 and 121
				// with offsets 0, 1 and 2.
				case 119: 
					int fcount = 0; 
					for (int j = 0; j < Globals.DataStoreInventory.GetTypesCount(); j++)
					{
						// Lower-cased type label plus a trailing space, placed before the quoted
						// item name inside a nobr tag.
						string t = Globals.DataStoreInventory.GetItemTypeText(j).ToLower()+" ";
						for (int k = 0; k < Globals.DataStoreInventory.GetItemsCount(j); k++)
						{
							if (!Globals.DataStoreInventory.GetItem(j, k).ItemKnown)
							{
								string theitem = Globals.DataStoreInventory.GetItem(j, k).ItemName;
								// Relic entries take their display name from the relic name table
								// by item index instead of from the item's own name.
								if (j == (int)DataStoreInventory.ItemType.RELIC)
								{
									theitem = Consts.RELICS.RELIC_NAME[k];
								}
								temp = string.Format("Wonderful, my Alien has found a new <b>{0}</b> that I will add to my scanner data.", t+"<nobr>\""+theitem+"\"</nobr>");
								// pirate is still false here, because it is reset at the top of
								// the loop, so item discovery messages are always styled as
								// assistant messages.
								this.AddMsg(119+fcount, temp, pirate);
								// Records on the item which message belongs to it: message 119
								// plus this offset.
								Globals.DataStoreInventory.GetItem(j, k).ItemUnknownMsgIDOffset = fcount;
								fcount ++;
							}
						}
					}
					break;
					
				case 38: temp = "This looks like some kind of puzzle. It seems that these rooms are sealed and have a supply of <b>oxygen,</b> so there is no need to worry about it getting low while in here."; break;

				case 39: 
					temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT[0][1]; 
					temp = temp.Replace("<br>", " ");
					break;
			   case 40: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT[0][2] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT[0][3] +  " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET1.TEXT[0][4]; 
					temp = temp.Replace("<br>", " "); pirate = true;
					break;
			   case 41: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET2.TEXT[0][2] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET2.TEXT[0][3];
					temp = temp.Replace("<br>", " "); pirate = true;
					break;	
			   case 116: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT[0][0];
					temp = temp.Replace("<br>", " "); pirate = true;
					break;							
			   case 114: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT[0][1] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT[0][2]; 
					temp = temp.Replace("<br>", " ");
					break;
			   case 115: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT[0][3] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TELEPORTER_SECRET3.TEXT[0][4];
					temp = temp.Replace("<br>", " "); pirate = true;
					break;

				case 42: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST1.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST1.TEXT[0][1]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 43: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.TEXT[0][1]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.COMPLETED_LIST2.TEXT[0][2]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 44: temp = "Completing the puzzle has unlocked the door to the <b>next puzzle.</b>"; break;
				case 45: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_METIS_2.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 46: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_TARTARUS_2.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 47: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.UNLOCKED_PLANET_LELANTOS_2.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 48: temp = "Completing the final puzzle has revealed a <b>chest</b>, but it seems to be protected by 2 'Somethings'."; break;
				case 49: temp = "With both 'Somethings' killed, the chests <b>ice shield</b> breaks away, let's see what's in it."; break;
				
				case 50: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_WOWIUM.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 51: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_WOWIUM.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 52: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_WOWIUM.TEXT[0][1]; temp = temp.Replace("<br>", " "); pirate = true; break;
				
				case 58: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_AURA.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 59: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_TARTARUS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 60: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_METIS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 61: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TERRATOR_WARNING_LELANTOS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 110: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_AURA.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
			   case 111: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_TARTARUS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
			   case 112: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_METIS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
			   case 113: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GOT_TOKEN_10_LELANTOS.TEXT[0][0]; temp = temp.Replace("<br>", " "); break;
				case 62: temp = "This seems to be some kind of <b>secret area</b> hidden on Aura. I can't pinpoint where that item that the pirate wanted is located, so let's explore and see what is around."; break;
				
				case 63: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_1.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 64: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.RANSOM_NEARLY_COMPLETE_2.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 65: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GET_GOOD.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 66: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GIVE_FOSSIL_ANIMAL.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 67: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST1.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;
				case 68: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.NOT_TRANSFERING_TO_LIST2.TEXT[0][0]; temp = temp.Replace("<br>", " "); pirate = true; break;

				case 93: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[1][0]; pirate = true; temp = temp.Replace("<br>", " "); break;
				case 94: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[1][1]; temp = temp.Replace("<br>", " "); break;
				case 95: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[1][2]; pirate = true; temp = temp.Replace("<br>", " "); break;
				case 96: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[1][3]; pirate = true; temp = temp.Replace("<br>", " "); break;
				case 97: temp = Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[2][0].Replace("<br>", " ") + " " + Consts.UI_INFO.GAME_MSGS.DIALOG_SLIDE.TEXT[2][1].Replace("<br>", " "); break;
				case 98: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_00.TEXT[0][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_00.TEXT[0][1]; temp = temp.Replace("<br>", " ");  break;
				case 99: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.TEXT[0][0].Replace("<br>", " "); pirate = true; break;
				case 101: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.TEXT[0][1].Replace("<br>", " ");  break;
				case 102: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.TEXT[0][2].Replace("<br>", " ");  break;
				case 100: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01.TEXT[0][3].Replace("<br>", " "); pirate = true; break;
				case 103: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.TEXT[0][1] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.TEXT[0][2]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_01_DIED.TEXT[0][3]).Replace("<br>", " ");  break;
				case 104: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT[0][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT[0][1]).Replace("<br>", " ");  pirate = true; break;			
				case 105: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT[1][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT[1][1]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_02.TEXT[1][2]).Replace("<br>", " "); break;
				case 106: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_03.TEXT[0][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_03.TEXT[0][1]).Replace("<br>", " "); break;
				// Messages 107 and 69 to 92 take their text from AddStaticParams. ReFormatMessages
				// reuses that builder, so the key and input wording in these messages can be
				// regenerated later.
				case 107: temp = this.AddStaticParams(107).Replace("<br>", " "); break;
				case 108: temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_05.TEXT[0][0].Replace("<br>", " "); break;

				case 69: temp = this.AddStaticParams(69).Replace("<br>", " "); break;
				case 70: temp = this.AddStaticParams(70).Replace("<br>", " "); break;
				case 71: temp = this.AddStaticParams(71).Replace("<br>", " "); break;
				case 72: temp = this.AddStaticParams(72).Replace("<br>", " "); break;
				case 73: temp = this.AddStaticParams(73).Replace("<br>", " "); break;
				case 74: temp = this.AddStaticParams(74).Replace("<br>", " "); break;
				case 75: temp = this.AddStaticParams(75).Replace("<br>", " "); break;
				case 76: temp = this.AddStaticParams(76).Replace("<br>", " "); break;
				case 77: temp = this.AddStaticParams(77).Replace("<br>", " "); break;
				case 78: temp = this.AddStaticParams(78).Replace("<br>", " "); break;
				case 79: temp = this.AddStaticParams(79).Replace("<br>", " "); break;
				case 80: temp = this.AddStaticParams(80).Replace("<br>", " "); break;
				case 81: temp = this.AddStaticParams(81).Replace("<br>", " "); break;
				case 82: temp = this.AddStaticParams(82).Replace("<br>", " "); break;
				case 83: temp = this.AddStaticParams(83).Replace("<br>", " "); break;
				case 84: temp = this.AddStaticParams(84).Replace("<br>", " "); break;
				case 85: temp = this.AddStaticParams(85).Replace("<br>", " "); break;
				case 86: temp = this.AddStaticParams(86).Replace("<br>", " "); break;
				case 87: temp = this.AddStaticParams(87).Replace("<br>", " "); break;
				case 88: temp = this.AddStaticParams(88).Replace("<br>", " "); break;
				case 89: temp = this.AddStaticParams(89).Replace("<br>", " "); break;
				case 90: temp = this.AddStaticParams(90).Replace("<br>", " "); break;
				case 91: temp = this.AddStaticParams(91).Replace("<br>", " "); break;
				case 92: temp = this.AddStaticParams(92).Replace("<br>", " "); break;
				
				case 22: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_WORLD_MAP.TEXT[0][0]+" "+Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_WORLD_MAP.TEXT[0][1]).Replace("<br>", " "); break;
				
				case 117: temp = "The energy contained inside the chest that appeared is off the scale and those <b>uncovered buttons</b> are somehow connected to that power. My scanner is picking up 2 big life forms guarding it, my Alien needs to be careful!"; break;
				
				case 118: temp = (Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GAME_COMPLETE_TELEPORT.TEXT[0][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.GAME_COMPLETE_TELEPORT.TEXT[0][1]).Replace("<br>", " "); break;

			}

			// Leaves the loop before AddMsg, because case 119 has already appended its messages.
			// Calling AddMsg(119) as well would add an extra entry and shift every later index
			// away from its message number.
			if (i == 119)
				break;	// Don't add any more items, already been here before as we have added them straight to the list

			this.AddMsg(i, temp, pirate);
		}

		// Lays out the HUD container once all items exist and before the unissued ones are hidden.
		this.RerefreshContainer();

		// Every rebuilt message is unissued, so this hides each HUD item that AddMsg left active.
		// LoadData later reactivates the issued ones.
		for (int j = 0; j < this.PirateMessages.Count; j++)
		{
			if (!this.PirateMessages[j].Issued)
				this.PirateMessages[j].GameMsgBox.SetActive(false);
		}
	}

	//-------------------------------------
	public void ReFormatMessages()
	{
		// Rewrites, in both boxes, the text of messages whose wording depends on key bindings or
		// on whether a controller is active. AddStaticParams returns an empty string for every
		// other number, so those messages keep their current text.
		for (int i = 0; i < this.PirateMessages.Count; i++)
		{
			string temp = AddStaticParams(i);
			if (temp != "")
			{
				this.PirateMessages[i].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text = temp;
				// Text that contains inline sprite tags gets a line spacing of 15 and plain text
				// gets 0, the same rule AddMsg applies.
				if (temp.IndexOf("<sprite=") >= 0)
					this.PirateMessages[i].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.lineSpacing = 15;
				else
					this.PirateMessages[i].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.lineSpacing = 0;

				this.PirateMessages[i].GameMsgBox.GetComponent<HUDMsgItem>().Text.text = temp;
				if (temp.IndexOf("<sprite=") >= 0)
					this.PirateMessages[i].GameMsgBox.GetComponent<HUDMsgItem>().Text.lineSpacing = 15;
				else
					this.PirateMessages[i].GameMsgBox.GetComponent<HUDMsgItem>().Text.lineSpacing = 0;
			}
		}
		// Both layouts are rebuilt immediately, because the replaced text can change row heights.
		LayoutRebuilder.ForceRebuildLayoutImmediate(Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.GetComponent<RectTransform>());
		LayoutRebuilder.ForceRebuildLayoutImmediate(Globals.GUI_Messages.MessageContainer.GetComponent<RectTransform>());
	}

	//-------------------------------------
	public string AddStaticParams(int msg)
	{
		// Returns the text for messages 69 to 92 and 107, built from the current KeyBindings
		// descriptions and the controller state. Any other number returns an empty string, which
		// callers treat as "no static text for this message".
		string temp = "";
		string k1 = "";
		string k2 = "";
		string k3 = "";
		string k4 = "";

		switch(msg)
		{
			case 69: temp = "A log of everything I say will be displayed at the bottom part of the screen in the <b>Messages Tab.</b>"; break;
			case 70: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.FIRE_DEVICE);
				// The wording names a controller stick or the mouse depending on the input device
				// active at the time of the call, which is why ReFormatMessages can refresh it.
				string z = Globals.DataStoreGeneral.IsControllerActive() ? "Controller Stick" : "Mouse";
				temp = string.Format("Stand next to a block and aim your {0} at it while pressing the <b>{1}</b> to mine it. Blocks that are soft enough to mine are shown with a <b>white</b> outline but those that can't be mined are <b>red.</b>", z , k1);  
				break;
			case 71: temp = "I will keep mapping the areas that are being mined so if my Aliens ever feel lost, they can keep an eye on the <b>mini-map</b> in the top right corner to find their way."; break;
			case 72:
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.FOCUS_HUD);
				k2 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetDescController((int)KeyBindings.ControllerActivity.HUD_LEFT, -1);
				k3 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetDescController((int)KeyBindings.ControllerActivity.HUD_RIGHT, -1);
				k4 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetDescController((int)KeyBindings.ControllerActivity.HUD_SELECT, -1);
				// The controller paragraph is added only while a controller is active, preceded by
				// two <br> breaks; otherwise it is empty. BuildMsgs turns those breaks into
				// spaces, while ReFormatMessages keeps them.
				string ctrl = Globals.DataStoreGeneral.IsControllerActive() ? "<br><br>"+string.Format("You can access the HUD / Backpack by pressing {0} to give the HUD focus. Then use {1} & {2} to navigate, and {3} to select items.", k1, k2, k3, k4) : "";

				temp = string.Format("Items collected are displayed in the <b>backpack.</b> More details of how this mineral is used can be seen by clicking on it.{0}", ctrl);
				break;
			case 73: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.JETPACK);
				temp = string.Format("Use the <b>jetpack</b> by pressing the <b>{0}</b> to boost upwards.", k1);  
				break;
			// The fall-damage threshold in this text is a fixed 5 blocks.
			case 74: temp = string.Format("Keep an eye on the jetpack <b>fuel-bar,</b> once depleted the Alien will fall and if it is more than {0} blocks it will take damage. It will <b>automatically recharge</b> when standing on the ground.", 5);  break;
			case 75: temp = "The corrosive pools here will cause damage. Health can be restored by mining <b>heart crystals.</b>"; break;
			case 76: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.USEACTION);
				temp = string.Format("Don't forget to top-up oxygen from <b>Oxygen stations</b> by pressing the <b>{0}.</b>", k1);  
				break;
			case 77: temp = "The <b>oxygen</b> level is low, my Alien needs to find an Oxygen station quickly!"; break;
			case 78: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.USEACTION);
				temp = string.Format("Let's get back up to the ship by pressing the <b>{0}</b> when near to a teleporter.", k1);  
				break;
			case 79: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.USEACTION);
				temp = string.Format("The Alien can activate <b>buttons</b> with the <b>{0}</b> to open locked doors.", k1);  
				break;
			case 80: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.ACTIVE_DEVICE);
				k2 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.WEAPON_CYCLE_DOWN);
				k3 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.WEAPON_CYCLE_UP);
				string k5 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.ZOOM);
				string k6 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.FIRE_DEVICE_STICK);

				string aimCtrl = Globals.DataStoreGeneral.IsControllerActive() ? "<br><br>"+string.Format("Press and hold <b>{0}</b> to freeze movement and help device aiming with the <b>{1}.</b>", k5 , k6) : "";

				temp = string.Format("The caves are full of aggressive wildlife.<br><br>Quickly swap between the mining laser and the weapon by pressing the <b>{0}</b> or by pressing the <b>{1}</b> and <b>{2}.</b>{3}", k1, k2, k3, aimCtrl);  
				break;
			case 81: temp = "These kinds of <b>blocks</b> are everywhere in these caves. They must have been left behind by some ancient alien race that mined here a long time ago."; break;
			case 82: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.PUSH_PULL_BLOCK);
				k2 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.MOVE_RIGHT);
				k3 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.MOVE_LEFT);

				temp = string.Format("These blocks can be <b>pushed</b> and <b>pulled</b> by standing next to them while holding <b>{0}</b> and walking with the <b>{1}</b> or the <b>{2}.</b>", k1, k2, k3);
				break;
			case 83: temp = "The Alien found a <b>puzzle room!</b> I wonder what the purpose of it is?"; break;
			case 84: temp = "<b>Oxygen</b> seems stable inside this room so the Alien can take its time without needing to rush to find any refill."; break;
			case 85:
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.USEACTION);
				temp = string.Format("Great, the Alien did it! Solving it revealed a hidden <b>chest.</b> It seems that the ancient miners hid whatever is in that chest by locking it into a puzzle room like this one. Let's have a look at what's inside by pressing the <b>{0}</b> close to the chest.", k1);  
				break;
			case 86: temp = "That <b>token</b> the Alien found has an imprinted number sequence on it. It seems to be part of the <b>code</b> I need to activate the teleporters on the <b>next planet.</b> Great work, we need to find more of these."; break;
			case 87: temp = "Oh wait, what is happening? Taking the token has disturbed <b>something huge</b> that is coming right for the Alien!"; break;
			case 88: temp = "Wow, that was close! I don't know what that thing was, but it seemed very angered."; break;
			case 89: temp = "My scanner indicates that it was protected by a very strong <b>force field.</b> Removing the token from that chest <b>weakened</b> it slightly. If we can find enough tokens, then that force field can be weakened enough for the weapons to damage it."; break;
			case 90: temp = "My Alien needs to use the teleporter to return to the ship with all this loot."; break;
			case 91: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.RESET_HAZARD);
				temp = string.Format("If the Alien gets stuck, the puzzles can be <b>reset</b> by pressing the <b>{0}</b> when it's inside the puzzle room.", k1);  
				break;
			case 92: 
				// The {0} here is filled on the following lines with either controller or mouse
				// instructions, so the returned text has no placeholder left for IssueMsg
				// arguments.
				temp = "Now you have the <b>item scanner,</b> you can choose up to 3 items to display on the <b>mini-map.</b> {0}";
				if (Globals.DataStoreGeneral.IsControllerActive())
				{
					k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.FOCUS_HUD);
					temp = string.Format(temp, string.Format("Access the HUD with {0}, and select the '=' button to the left of the mini-map to display options.", k1));
				} else {
					temp = string.Format(temp, "Click the '=' button to the left of the mini-map to display options.");
				}
				break;

			case 107: 
				k1 = Globals.GUIController._KeyBindings.GetComponent<KeyBindings>().GetActivityDesc((int)KeyBindings.GameActivity.PAUSE_GAME);
				// Only the third part of the TUTORIAL_04 text is a format string; it receives the
				// description of the pause binding.
				temp = Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.TEXT[0][0] + " " + Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.TEXT[0][1] + " " + string.Format(Consts.UI_INFO.GAME_MSGS.AI_FULL_SCREEN.TUTORIAL_04.TEXT[0][2], k1);
				break; 
		}
		return temp;
	}

    //-------------------------------------
    private void AddMsg(int m, string theMsg, bool pirate)
	{
		// Creates the two UI objects for message m: a ship network row under the first tab's
		// content, left inactive, and a HUD item, left active. It then records both in a new
		// PirateMessage. Because the record is appended to the list, callers must pass m in list
		// order for the index to equal m.
		GameObject temp = GameObject.Instantiate(Globals.ShipNetwork.ShipMsgItem, Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.transform);

		temp.GetComponent<ShipMsgItem>().ShipNetTabScrollView = Globals.ShipNetwork.TabScrollViews[0];
		temp.GetComponent<ShipMsgItem>().ItemID = m;
		// FormatBold receives 2 for pirate messages and 1 for the others; the HUD copy below gets
		// the same value.
		temp.GetComponent<ShipMsgItem>().Text.text = Globals.GUIController.FormatBold(theMsg, pirate?2:1);
		temp.GetComponent<ShipMsgItem>().BackGradient.material = Globals.GUIController.MatGradientUI;

		// Sprite tags in the text raise the line spacing to 15; ReFormatMessages repeats this rule
		// when it replaces text.
		if (theMsg.IndexOf("<sprite=") >= 0)
			temp.GetComponent<ShipMsgItem>().Text.lineSpacing = 15;
		else
			temp.GetComponent<ShipMsgItem>().Text.lineSpacing = 0;

		if (pirate)
		{
			temp.GetComponent<ShipMsgItem>().Text.color = Globals.GUIController.PirateTextDarkColor;
		} else {
			temp.GetComponent<ShipMsgItem>().Text.color = Globals.GUIController.OrangeMediumColor;
		}

		// Pirate rows are mirrored. The left and right padding swap, the icon is pivoted and
		// anchored at the left middle, and its x offset flips sign, so an icon at x = 40 moves to
		// x = -40. These rows also get the bad-entity icon and the ransom gradient.
		if (pirate)
		{
			int temppad = temp.GetComponent<VerticalLayoutGroup>().padding.left;
			temp.GetComponent<VerticalLayoutGroup>().padding.left = temp.GetComponent<VerticalLayoutGroup>().padding.right;
			temp.GetComponent<VerticalLayoutGroup>().padding.right = temppad;
			temp.GetComponent<ShipMsgItem>().EntityIcon.sprite = Globals.GUIController.EntityIconBadLarge;
			temp.GetComponent<ShipMsgItem>().EntityIcon.GetComponent<RectTransform>().pivot = new Vector2(0.0f, 0.5f);
			temp.GetComponent<ShipMsgItem>().EntityIcon.GetComponent<RectTransform>().anchorMin = new Vector2(0.0f, 0.5f);
			temp.GetComponent<ShipMsgItem>().EntityIcon.GetComponent<RectTransform>().anchorMax = new Vector2(0.0f, 0.5f);
			temp.GetComponent<ShipMsgItem>().EntityIcon.GetComponent<RectTransform>().anchoredPosition = new Vector2(temp.GetComponent<ShipMsgItem>().EntityIcon.GetComponent<RectTransform>().anchoredPosition.x*-1, 0);
			temp.GetComponent<ShipMsgItem>().BackGradient.material = Globals.GUIController.MatGradientUIRansom;
		}
		// Ship rows start hidden; IssueMsg shows a row when its message is issued, and LoadData
		// shows it when the message was saved as issued.
		temp.SetActive(false);

		GameObject temp2 = GameObject.Instantiate(Globals.GUI_Messages.HUDMsgItemPrefab, Globals.GUI_Messages.MessageContainer.transform);
		temp2.GetComponent<HUDMsgItem>().ItemID = m;
		temp2.GetComponent<HUDMsgItem>().Text.text = Globals.GUIController.FormatBold(theMsg, pirate?2:1);
			
		if (pirate)
		{
			temp2.GetComponent<HUDMsgItem>().Text.color = Globals.GUIController.PirateTextDarkColor;
		} else {
			temp2.GetComponent<HUDMsgItem>().Text.color = Globals.GUIController.OrangeMediumColor;
		}
		// HUD items are created active; BuildMsgs hides the unissued ones after its layout pass.
		temp2.SetActive(true);

		// The initialiser goes through the property setters, so every new record raises the dirty
		// flag.
		this.PirateMessages.Add(new PirateMessage() { Read = false, Issued = false, Pirate = pirate, ComputerMsgBox = temp, GameMsgBox = temp2 });
		// The row total grows by one per message, whether or not the message is ever issued.
		Globals.ShipNetwork.TabScrollViews[0].NumRowsTotal++;
	}

    //-------------------------------------
    public void DEBUG_Showmsg(int msg)
	{
		// Shows only the HUD item and leaves Issued unchanged, so SaveData still records the
		// message as unissued.
		this.PirateMessages[msg].GameMsgBox.SetActive(true);
		this.RerefreshContainer();
	}
	
    //-------------------------------------
	public void IssueMsg(int msg, bool noSound = false, bool read = false)
	{
		// The shorter overloads pass empty strings for the missing arguments, which
		// UpdateMsgWithArgs treats as "nothing to format".
		IssueMsg(msg, noSound, read, "", "", "");
	}

	//-------------------------------------
	public void IssueMsg(int msg, bool noSound, bool read, string arg1)
	{
		IssueMsg(msg, noSound, read, arg1, "", "");
	}

	//-------------------------------------
	public void IssueMsg(int msg, bool noSound, bool read, string arg1, string arg2)
	{
		IssueMsg(msg, noSound, read, arg1, arg2, "");
	}

	//-------------------------------------
	public void IssueMsg(int msg, bool noSound, bool read, string arg1, string arg2, string arg3)
	{
		// Issuing a message twice does nothing the second time. An already issued message keeps
		// its order, read state and arguments, and its flash and sound do not repeat.
		if (this.PirateMessages[msg].Issued)
			return;

		this.PirateMessages[msg].Issued = true;
		this.PirateMessages[msg].Read = read;
		this.PirateMessages[msg].Arg1 = arg1;
		this.PirateMessages[msg].Arg2 = arg2;
		this.PirateMessages[msg].Arg3 = arg3;
		// Placeholders are filled before the boxes are shown.
		this.UpdateMsgWithArgs(msg);

		// A message issued as already read skips both the HUD flash and the alert sound; noSound
		// mutes only the sound.
		if (!read)
		{
			this.PirateMessages[msg].GameMsgBox.GetComponent<HUDMsgFlash>().FlashNew();
			if (!noSound)
			{
				Globals.SoundController.PlaySound(SoundController.GameSounds.NEWMSG_ALERT);
			}
		}

		this.PirateMessages[msg].ComputerMsgBox.SetActive(true);
		this.PirateMessages[msg].GameMsgBox.GetComponent<HUDMsgItem>().SelectItem(false, true);
		this.PirateMessages[msg].GameMsgBox.SetActive(true);

		// Counts issued messages for the tab; BuildMsgs resets this count and LoadData rebuilds
		// it.
		Globals.ShipNetwork.TabScrollViews[0].NetworkItemCount++;

		// The HUD panel opens automatically only while a world is loaded, that is, when
		// CurrWorldID is not -1.
		if ((Globals.DataStoreGeneral.CurrWorldID != -1) && !Globals.GUI_Messages.IsOpen())
		{
			Globals.GUI_Messages.OpenPanel();
		}

		// Order numbers are handed out consecutively from 0. For example, with LastMsg at 3, this
		// message gets order 4, and both of its boxes move to child position 4.
		LastMsg++;
		this.PirateMessages[msg].Order = LastMsg;
		UpdateOrder(msg, LastMsg);

		// The layout is rebuilt before the size fitter is told about the new child at position
		// LastMsg.
		this.RerefreshContainer ();

		Globals.GUI_Messages.MessageContainer.GetComponent<MyContentSizeFitter>().AddNewChild(LastMsg);

		this.PirateMessages[msg].ComputerMsgBox.GetComponent<ShipMsgItem>().SelectItem(false, true);
		this.PirateMessages[msg].GameMsgBox.GetComponent<HUDMsgItem>().SelectItem(false, true);
	}

	//-------------------------------------
	public int GetNumActiveMsgs()
	{
		// This equals the number of issued messages only while order numbers run from 0 to LastMsg
		// without gaps.
		return LastMsg+1;
	}
	
	//-------------------------------------
	public bool HasMsgBeenIssued(int msg)
	{
		// Like GetMsg, this throws for numbers past the built list.
		return this.PirateMessages[msg].Issued;
	}

	//-------------------------------------
	private void UpdateOrder(int msg, int msgPos)
	{
		// Moves both boxes to the same child position, so the ship tab and the HUD list show
		// issued messages in the same sequence.
		this.PirateMessages[msg].ComputerMsgBox.transform.SetSiblingIndex(msgPos);
		this.PirateMessages[msg].GameMsgBox.transform.SetSiblingIndex(msgPos);
	}

	//-------------------------------------
	public int FindLastIssued()
	{
		// Returns the largest Order among issued messages, or -1 if none is issued. Unissued
		// messages are skipped because their Order stays at its default.
		int t = -1;
		
		for (int i = 0; i < this.PirateMessages.Count; i++)
		{
			if (this.PirateMessages[i].Issued)
			{
				if (t < this.PirateMessages[i].Order)
				{
					t = this.PirateMessages[i].Order;
				}
			}
		}
		return t;
	}
	
	//-------------------------------------
	private void UpdateMsgWithArgs(int id)
	{
		// Fills {0} to {2} with Arg1 to Arg3, but only when at least one argument is non-empty, so
		// text issued without arguments is never passed through string.Format. The HUD text is
		// formatted from the ship row's text after that row has been filled.
		if ((this.PirateMessages[id].Arg1 != "") || (this.PirateMessages[id].Arg2 != "") || (this.PirateMessages[id].Arg3 != ""))
		{
			this.PirateMessages[id].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text = string.Format(this.PirateMessages[id].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text, this.PirateMessages[id].Arg1, this.PirateMessages[id].Arg2, this.PirateMessages[id].Arg3);
			this.PirateMessages[id].GameMsgBox.GetComponent<HUDMsgItem>().Text.text = string.Format(this.PirateMessages[id].ComputerMsgBox.GetComponent<ShipMsgItem>().Text.text, this.PirateMessages[id].Arg1, this.PirateMessages[id].Arg2, this.PirateMessages[id].Arg3);
		}
	}

	//---------------------------------
	public void LoadData()
	{
		// Rebuilds everything for the current game. It clears the HUD container, recreates all
		// messages as unissued, and then applies the saved rows. The counters restart so they can
		// be recomputed from those rows.
		this.UnreadCount = 0;
		LastMsg = -1;
		if (Globals.GUI_Messages.MessageContainer.transform.childCount != 0)
		{
			// The selection overlay is moved out to the panel before the container's children are
			// destroyed, so it is not destroyed with them.
			Globals.GUI_Messages.SelectedItemOverlay.transform.SetParent(Globals.GUI_Messages.transform, false);
			for (int i = Globals.GUI_Messages.MessageContainer.transform.childCount-1; i >= 0; i--)
			{
				Destroy(Globals.GUI_Messages.MessageContainer.transform.GetChild(i).gameObject);
			}
		}
		this.BuildMsgs();
		// Maps each saved position to a message number. Positions that no row claims stay 0 and
		// therefore point to message 0.
		int[] sortedOrder = new int[this.PirateMessages.Count];

		// Each row's MsgID and Order must be below the number of messages just built, or the
		// indexing below throws.
		foreach (DataStoreDB.DataFields.GamePirateMessageData row in Globals.DataStoreDB.ReadDataFile(Consts.DB_INFO.Tables.GamePirateMessageData, null, Globals.DataStoreGeneral.CurrGameID, -1))
		{
			// These assignments go through the properties, which marks the store dirty; the flag
			// is cleared at the end of loading.
			this.PirateMessages[row.MsgID].Issued = row.Issued == 1;
			this.PirateMessages[row.MsgID].Read = row.Read == 1;
			this.PirateMessages[row.MsgID].Pirate = row.Pirate;
			this.PirateMessages[row.MsgID].Arg1 = row.Arg1;
			this.PirateMessages[row.MsgID].Arg2 = row.Arg2;
			this.PirateMessages[row.MsgID].Arg3 = row.Arg3;
			this.UpdateMsgWithArgs(row.MsgID);

			// Every row, issued or not, claims its saved position, because SaveData stored a
			// sibling index for every message.
			sortedOrder[row.Order] = row.MsgID;
			// Only issued rows count toward LastMsg, UnreadCount and the tab's item count.
			if (this.PirateMessages[row.MsgID].Issued)
			{
				if (row.Order > LastMsg)
					LastMsg = row.Order;
				if (!this.PirateMessages[row.MsgID].Read)
					this.UnreadCount ++;
				this.PirateMessages[row.MsgID].Order = row.Order;
				Globals.ShipNetwork.TabScrollViews[0].NetworkItemCount++;
			}
			// Box visibility follows the saved Issued flag.
			this.PirateMessages[row.MsgID].ComputerMsgBox.SetActive(this.PirateMessages[row.MsgID].Issued);
			this.PirateMessages[row.MsgID].GameMsgBox.SetActive(this.PirateMessages[row.MsgID].Issued);
		}
		// Applying positions in ascending order rebuilds the saved sequence. For example, saved
		// positions [7, 2, 4] move message 7 to child 0, then message 2 to child 1, then message 4
		// to child 2. Unissued entries are skipped and stay behind them.
		for (int i = 0; i < sortedOrder.Length; i++)
		{
			if (this.PirateMessages[sortedOrder[i]].Issued)
			{
				UpdateOrder(sortedOrder[i], i);
				Globals.GUI_Messages.MessageContainer.GetComponent<MyContentSizeFitter>().AddNewChild(i);
			}
		}
		this.RerefreshContainer();

		// The last issued message's order is used as a child index in both containers to select
		// that message.
		int lastmsg = this.FindLastIssued();
		if (lastmsg != -1)
		{
			Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.transform.GetChild(lastmsg).GetComponent<ShipMsgItem>().SelectItem(false, true);
			Globals.GUI_Messages.MessageContainer.transform.GetChild(lastmsg).GetComponent<HUDMsgItem>().SelectItem(false, true);
		}
		// The flag is cleared because the setters above raised it even though nothing differs from
		// the saved data.
		isDirty = false;
		Globals.ShipNetwork.TabScrollViews[0].gameObject.SetActive(true);
	}

	//----------------------
	public IEnumerator ScrollMessagesToBottom()
	{
		// Runs as a coroutine. It waits one frame before rebuilding the layout and another frame
		// after, then sets the content's y position to its height minus the viewport height. For
		// example, content 1200 tall in a 400 viewport gets y = 800, which lifts it by the part
		// that does not fit.
		yield return null;
		LayoutRebuilder.ForceRebuildLayoutImmediate(Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.GetComponent<RectTransform>());
		yield return null;
		Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, Globals.ShipNetwork.TabScrollViews[0].ScrollViewContent.GetComponent<RectTransform>().sizeDelta.y - Globals.ShipNetwork.TabScrollViews[0].GetComponent<RectTransform>().sizeDelta.y);
	}

	//------------------------------
	private void RerefreshContainer()
	{
		// The layout is rebuilt with the messages panel forced active for the duration; afterwards
		// the panel is set back to the activeInHierarchy value it had before.
		bool isenabled = Globals.GUI_Messages.gameObject.activeInHierarchy;
		Globals.GUI_Messages.gameObject.SetActive(true);
		LayoutRebuilder.ForceRebuildLayoutImmediate(Globals.GUI_Messages.MessageContainer.GetComponent<RectTransform>());
		Globals.GUI_Messages.gameObject.SetActive(isenabled);
	}

	//-----------------------------
	public void SaveData()
	{
		// Writes one row per message, issued or not, under the current game id. Order is taken
		// from the ship row's sibling index rather than from the Order field, so unissued messages
		// also get a position that LoadData can read.
		Globals.DataStoreDB.TableWriteInit(Consts.DB_INFO.Tables.GamePirateMessageData, Globals.DataStoreGeneral.CurrGameID, -1);
		for (int i = 0; i < this.PirateMessages.Count; i++)
			Globals.DataStoreDB.TableWriteData(Consts.DB_INFO.Tables.GamePirateMessageData, new DataStoreDB.DataFields.GamePirateMessageData() { MsgID = i, Issued = this.PirateMessages[i].Issued?1:0, Read = this.PirateMessages[i].Read?1:0, Pirate = this.PirateMessages[i].Pirate, Order = this.PirateMessages[i].ComputerMsgBox.transform.GetSiblingIndex(), Arg1 = this.PirateMessages[i].Arg1, Arg2 = this.PirateMessages[i].Arg2, Arg3 = this.PirateMessages[i].Arg3});

		Globals.DataStoreDB.TableWriteClose(Consts.DB_INFO.Tables.GamePirateMessageData);
		// The store now matches the saved data, so the flag is cleared.
		isDirty = false;
	}

	//--------------------------
	public Color GetMsgTextColor(bool pirate, int msgID, bool highlight = false)
	{
		// With pirate true, picks a text color from the message's own Pirate flag: the pirate
		// palette for pirate messages and orange for the others. With pirate false, msgID is never
		// read and a background color is returned. highlight selects the light variant instead of
		// the dark or medium one.
		Color t;
		if (pirate)
		{
			if (this.PirateMessages[msgID].Pirate)
			{
				if (highlight)
					t = Globals.GUIController.PirateTextLightColor;
				else
					t = Globals.GUIController.PirateTextDarkColor;
			} else {
				if (highlight)
					t = Globals.GUIController.OrangeLightColor;
				else
					t = Globals.GUIController.OrangeMediumColor;
			}
		} else {
			if (highlight)
				t = Globals.GUIController.BackgroundLightColor;
			else
				t = Globals.GUIController.BackgroundDarkColor;
		}
		return t;
	}

	//--------------------------------
	public void HideAllMessagesHUD()
	{
		// Deactivates every child of the HUD container without changing any message's Issued or
		// Read state.
		foreach (Transform child in Globals.GUI_Messages.MessageContainer.transform)
		{
			child.gameObject.SetActive(false);
		}
		// Shrinks the container to zero width and to a height of its top plus bottom padding. For
		// example, padding of 10 and 6 gives a height of 16.
		Globals.GUI_Messages.MessageContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, Globals.GUI_Messages.MessageContainer.GetComponent<VerticalLayoutGroup>().padding.top+Globals.GUI_Messages.MessageContainer.GetComponent<VerticalLayoutGroup>().padding.bottom);
	}
	

}
