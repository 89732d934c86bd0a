/*
 * Holds one customer character's sprite frames and swaps them onto a SpriteRenderer one frame at a
 * time. The frames are filled in the Unity inspector and grouped by animation into nested
 * serializable structs. Each Role_ method takes a zero-based frame index, picks the matching
 * numbered field of one struct through a switch, and passes it to SetSprite. SetSprite keeps the
 * current frame and logs a warning when that slot is empty. An index with no case logs an error
 * and also leaves the sprite as it is. Awake fills RoleSprite from the same GameObject when it was
 * not assigned, and every Role_ method relies on that renderer being set.
 */
using UnityEngine;

public enum Role_Type
{
    A1_Picky,
    A2_Picky,
    B1_Angry,
    B2_Angry,
    B3_Angry,
    B4_Angry,
    C1_Happy,
    C2_Happy,
    D_Test,
    NORMAL_CUSTOMER,
    CHEAPSKATE,
    PICKY_CUSTOMER,
    ANGRY_CUSTOMER
}

public class RoleSpriteData : MonoBehaviour {
    /// <summary>
    /// Set per prefab in the inspector; no method in this class reads it or branches on it.
    /// </summary>
    public Role_Type RoleType;

    // public struct
    [System.Serializable]
    public struct SetRoleSprite
    {
        /// <summary>
        /// Each nested struct is marked Serializable so Unity shows and saves its sprite slots in
        /// the inspector. The number in a field name is one more than the index the matching Role_
        /// method takes, so index 0 reads the _01 slot.
        /// </summary>
        [System.Serializable]
        public struct RoleIdle
        {
            public Sprite Idle_01;
            public Sprite Idle_02;
        }
        [System.Serializable]
        public struct RoleIdle_Unhappy_Eyes
        {
            public Sprite Unhappy_01;
            public Sprite Unhappy_02;
            public Sprite Unhappy_03;
        }
        [System.Serializable]
        public struct RoleIdle_Unhappy_Fire
        {
            public Sprite Unhappy_01;
            public Sprite Unhappy_02;
            public Sprite Unhappy_03;
            public Sprite Unhappy_04;
        }
        [System.Serializable]
        public struct RoleJump
        {
            public Sprite Jump_01;
            public Sprite Jump_02;
            public Sprite Jump_03;
            public Sprite Jump_04;
            public Sprite Jump_05;
        }
        [System.Serializable]
        public struct RoleShock
        {
            public Sprite RoleShock_01;
            public Sprite RoleShock_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Chair
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
            public Sprite SitDown_03;
            public Sprite SitDown_04;            
        }
        [System.Serializable]
        public struct RoleSitDown_Eat
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Eat_Order
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Happy
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Happy_Great
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
            public Sprite SitDown_03;
            public Sprite SitDown_04;
        }
        [System.Serializable]
        public struct RoleSitDown_Happy_Nice
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Idle
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
        }
        [System.Serializable]
        public struct RoleSitDown_Unhappy_Eyes
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
            public Sprite SitDown_03;
            public Sprite SitDown_04;
        }
        [System.Serializable]
        public struct RoleSitDown_Unhappy_Eyes_Hand
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
            public Sprite SitDown_03;
        }
        [System.Serializable]
        public struct RoleSitDown_Unhappy_Fire
        {
            public Sprite SitDown_01;
            public Sprite SitDown_02;
            public Sprite SitDown_03;
            public Sprite SitDown_04;
        }
        [System.Serializable]
        public struct RoleWalk
        {
            public Sprite Walk_01;
            public Sprite Walk_02;
        }
        [System.Serializable]
        public struct RoleWalk_Unhappy_Fire
        {
            public Sprite Unhappy_01;
            public Sprite Unhappy_02;
            public Sprite Unhappy_03;
            public Sprite Unhappy_04;
        }
        [System.Serializable]
        public struct RoleWalk_happy
        {
            public Sprite Happy_01;
            public Sprite Happy_02;
        }

        /// <summary>
        /// Field names do not always match their struct names: SitDown_Happy_N holds
        /// RoleSitDown_Happy_Nice and SitDown_Happy_G holds RoleSitDown_Happy_Great. The Role_
        /// methods read these fields by name, and Unity stores inspector assignments by field name,
        /// so renaming one means updating its method and reassigning its sprites.
        /// </summary>
        public RoleIdle Idle;
        public RoleIdle_Unhappy_Eyes Idle_UnH_Eyes;
        public RoleIdle_Unhappy_Fire Idle_UnH_Fire;
        public RoleJump Jump;
        public RoleSitDown_Idle SitDown_Idle;
        public RoleSitDown_Eat SitDown_Eat;
        public RoleSitDown_Eat_Order SitDown_Eat_Order;
        public RoleSitDown_Happy SitDown_Happy;
        public RoleSitDown_Happy_Nice SitDown_Happy_N;
        public RoleSitDown_Happy_Great SitDown_Happy_G;
        public RoleSitDown_Unhappy_Eyes SitDown_UnH_Eyes;
        public RoleSitDown_Unhappy_Eyes_Hand SitDown_UnH_Eyes_Hand;
        public RoleSitDown_Unhappy_Fire SitDown_UnH_Fire;
        public RoleSitDown_Chair SitDown_Chair;
        public RoleWalk Walk;
        public RoleWalk_happy Walk_Happy;
        public RoleWalk_Unhappy_Fire Walk_UnH_Fire;
        public RoleShock Shock;
    }
    /// <summary>
    /// Run-away frames kept in their own struct; only the three Role_RunAway methods read them.
    /// </summary>
    [System.Serializable]
    public struct PickyRoleSprite
    {
        [System.Serializable]
        public struct RoleRunAway
        {
            public Sprite RunAway_01;
            public Sprite RunAway_02;
        }
        [System.Serializable]
        public struct RoleRunAway_Idle
        {
            public Sprite RunAway_Idle_01;
            public Sprite RunAway_Idle_02;
            public Sprite RunAway_Idle_03;
            public Sprite RunAway_Idle_04;
        }
        [System.Serializable]
        public struct RoleRunAway_Residue
        {
            public Sprite RoleRunAway_Residue_01;
            public Sprite RoleRunAway_Residue_02;
            public Sprite RoleRunAway_Residue_03;
            public Sprite RoleRunAway_Residue_04;
            public Sprite RoleRunAway_Residue_05;
            public Sprite RoleRunAway_Residue_06;
            public Sprite RoleRunAway_Residue_07;
            public Sprite RoleRunAway_Residue_08;
        }

        public RoleRunAway RunAway;
        public RoleRunAway_Idle RunAway_Idle;
        public RoleRunAway_Residue Runaway_Residue;
    }
    /// <summary>
    /// Throw-plate frames kept apart from setRoleSprite; Role_ThrowPlate is the only method that
    /// reads them.
    /// </summary>
    [System.Serializable]
    public struct AngryRoleSprite
    {
        [System.Serializable]
        public struct RoleThrowPlate
        {
            public Sprite RoleThrowPlate_01;
            public Sprite RoleThrowPlate_02;
            public Sprite RoleThrowPlate_03;
            public Sprite RoleThrowPlate_04;
            public Sprite RoleThrowPlate_05;
            public Sprite RoleThrowPlate_06;
            public Sprite RoleThrowPlate_07;
            public Sprite RoleThrowPlate_08;
            public Sprite RoleThrowPlate_09;
            public Sprite RoleThrowPlate_10;
        }

        public RoleThrowPlate ThrowPlate;
    }
    
    /// <summary>
    /// Structs are value types, so these three fields hold all sprite slots inline and are edited
    /// directly in the inspector.
    /// </summary>
    public SetRoleSprite setRoleSprite;
    public PickyRoleSprite setPickyRoleSprite;
    public AngryRoleSprite setAngryRoleSprite;

    /// <summary>
    /// Target renderer for every frame swap; Awake falls back to this GameObject's SpriteRenderer
    /// when it is left empty.
    /// </summary>
    public SpriteRenderer RoleSprite;
    /// <summary>
    /// RoleChair and Plate are inspector references that no method in this class reads.
    /// </summary>
    public Animator RoleChair;
    public GameObject Plate;

    /// <summary>
    /// Cache behind RoleAnimator; it stays null until the getter first runs or a value is set.
    /// </summary>
    private Animator roleamimator;

    public Animator RoleAnimator
    {
        get
        {
            // Looks up the Animator on this GameObject on first access. If none exists, the cache
            // stays null and each later get searches again.
            if (roleamimator == null)
            {
                roleamimator = GetComponent<Animator>();
            }
            return roleamimator;
        }

        set
        {
            roleamimator = value;
        }
    }
    

    // public
    public void SetSprite(Sprite temp)
    {
        // An empty inspector slot arrives here as null. Returning early keeps the previous frame
        // on screen instead of blanking the character.
        if (temp == null)
        {
            Debug.LogWarning(">>> 未設置Sprite");
            return;
        }
        // Needs RoleSprite to be set, either in the inspector or by Awake.
        RoleSprite.sprite = temp;
    }

    // sys 
    public void Awake()
    {
        // Only fills the renderer when the inspector left it empty, so an explicitly assigned
        // renderer on another object is kept.
        if (RoleSprite == null)
        {
            RoleSprite = this.gameObject.GetComponent<SpriteRenderer>();
        }
    }


    // role animation controller
    public void Role_Idle(int i)
    {
        // Two idle frames: i 0 shows Idle_01 and i 1 shows Idle_02.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Idle.Idle_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Idle.Idle_02);
                break;
            // Any other index, such as 2 or -1, logs an error and leaves the current sprite
            // unchanged. Every Role_ method below ends the same way.
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }

    public void Role_Idel_UnH_Eyes(int i)
    {
        // Three frames, so valid i is 0 to 2; i 3 falls to the error branch.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Idle_UnH_Eyes.Unhappy_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Idle_UnH_Eyes.Unhappy_02);
                break;
            case 2:
                SetSprite(setRoleSprite.Idle_UnH_Eyes.Unhappy_03);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_Idel_UnH_Fire(int i)
    {
        // Four frames read from Idle_UnH_Fire, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Idle_UnH_Fire.Unhappy_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Idle_UnH_Fire.Unhappy_02);
                break;
            case 2:
                SetSprite(setRoleSprite.Idle_UnH_Fire.Unhappy_03);
                break;
            case 3:
                SetSprite(setRoleSprite.Idle_UnH_Fire.Unhappy_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }

    public void Role_Walk(int i)
    {
        // Two walk frames, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Walk.Walk_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Walk.Walk_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_Walk_UnH_Fire(int i)
    {
        // Four frames from Walk_UnH_Fire, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Walk_UnH_Fire.Unhappy_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Walk_UnH_Fire.Unhappy_02);
                break;
            case 2:
                SetSprite(setRoleSprite.Walk_UnH_Fire.Unhappy_03);
                break;
            case 3:
                SetSprite(setRoleSprite.Walk_UnH_Fire.Unhappy_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_Walk_Happy(int i)
    {
        // Two frames from Walk_Happy, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Walk_Happy.Happy_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Walk_Happy.Happy_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }

    public void Role_Jump(int i)
    {
        // Five frames, the longest animation in setRoleSprite: i 4 shows Jump_05 and i 5 logs an
        // error.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Jump.Jump_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Jump.Jump_02);
                break;
            case 2:
                SetSprite(setRoleSprite.Jump.Jump_03);
                break;
            case 3:
                SetSprite(setRoleSprite.Jump.Jump_04);
                break;
            case 4:
                SetSprite(setRoleSprite.Jump.Jump_05);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }


    public void Role_StiDown_Idle(int i)
    {
        // Two seated idle frames, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Idle.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Idle.SitDown_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_Eat(int i)
    {
        // Two eating frames from SitDown_Eat, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Eat.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Eat.SitDown_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_Eat_Order(int i)
    {
        // Reads SitDown_Eat_Order, a two-frame struct separate from SitDown_Eat, so each can hold
        // different sprites.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Eat_Order.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Eat_Order.SitDown_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_Happy(int i)
    {
        // Two frames from SitDown_Happy, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Happy.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Happy.SitDown_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_Happy_Nice(int i)
    {
        // Reads the field SitDown_Happy_N; two frames, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Happy_N.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Happy_N.SitDown_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_Happy_Great(int i)
    {
        // Reads SitDown_Happy_G, which has four frames, so i runs from 0 to 3 here, against 0 to 1
        // for the other happy variants.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Happy_G.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Happy_G.SitDown_02);
                break;
            case 2:
                SetSprite(setRoleSprite.SitDown_Happy_G.SitDown_03);
                break;
            case 3:
                SetSprite(setRoleSprite.SitDown_Happy_G.SitDown_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_UnH_Eyes(int i)
    {
        // Four frames from SitDown_UnH_Eyes, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes.SitDown_02);
                break;
            case 2:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes.SitDown_03);
                break;
            case 3:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes.SitDown_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_UnH_Eyes_Hand(int i)
    {
        // Only three frames, so i 3 is out of range here even though the plain eyes variant
        // accepts it.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes_Hand.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes_Hand.SitDown_02);
                break;
            case 2:
                SetSprite(setRoleSprite.SitDown_UnH_Eyes_Hand.SitDown_03);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_StiDown_UnH_Eyes_Fire(int i)
    {
        // Reads SitDown_UnH_Fire, not SitDown_UnH_Eyes; four frames, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_UnH_Fire.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_UnH_Fire.SitDown_02);
                break;
            case 2:
                SetSprite(setRoleSprite.SitDown_UnH_Fire.SitDown_03);
                break;
            case 3:
                SetSprite(setRoleSprite.SitDown_UnH_Fire.SitDown_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }

    }
    public void Role_StiDown_Chair(int i)
    {
        // Four frames from SitDown_Chair, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.SitDown_Chair.SitDown_01);
                break;
            case 1:
                SetSprite(setRoleSprite.SitDown_Chair.SitDown_02);
                break;
            case 2:
                SetSprite(setRoleSprite.SitDown_Chair.SitDown_03);
                break;
            case 3:
                SetSprite(setRoleSprite.SitDown_Chair.SitDown_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }


    public void Role_Shock_Black(int i)
    {
        // Two frames from Shock, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setRoleSprite.Shock.RoleShock_01);
                break;
            case 1:
                SetSprite(setRoleSprite.Shock.RoleShock_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }


    public void Role_RunAway(int i)
    {
        // Reads setPickyRoleSprite rather than setRoleSprite; two frames, i 0 or 1.
        switch (i)
        {
            case 0:
                SetSprite(setPickyRoleSprite.RunAway.RunAway_01);
                break;
            case 1:
                SetSprite(setPickyRoleSprite.RunAway.RunAway_02);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_RunAway_Idle(int i)
    {
        // Four frames, with i from 0 to 3.
        switch (i)
        {
            case 0:
                SetSprite(setPickyRoleSprite.RunAway_Idle.RunAway_Idle_01);
                break;
            case 1:
                SetSprite(setPickyRoleSprite.RunAway_Idle.RunAway_Idle_02);
                break;
            case 2:
                SetSprite(setPickyRoleSprite.RunAway_Idle.RunAway_Idle_03);
                break;
            case 3:
                SetSprite(setPickyRoleSprite.RunAway_Idle.RunAway_Idle_04);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
    public void Role_RunAway_Residue(int i)
    {
        // Eight frames: i 0 to 7 map to RoleRunAway_Residue_01 to _08, so i 7 is the last valid
        // index.
        switch (i)
        {
            case 0:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_01);
                break;
            case 1:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_02);
                break;
            case 2:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_03);
                break;
            case 3:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_04);
                break;
            case 4:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_05);
                break;
            case 5:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_06);
                break;
            case 6:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_07);
                break;
            case 7:
                SetSprite(setPickyRoleSprite.Runaway_Residue.RoleRunAway_Residue_08);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }

    public void Role_ThrowPlate(int i)
    {
        // Reads setAngryRoleSprite. Ten frames, the most of any method, so i 9 shows
        // RoleThrowPlate_10 and i 10 logs an error.
        switch (i)
        {
            case 0:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_01);
                break;
            case 1:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_02);
                break;
            case 2:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_03);
                break;
            case 3:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_04);
                break;
            case 4:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_05);
                break;
            case 5:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_06);
                break;
            case 6:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_07);
                break;
            case 7:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_08);
                break;
            case 8:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_09);
                break;
            case 9:
                SetSprite(setAngryRoleSprite.ThrowPlate.RoleThrowPlate_10);
                break;
            default:
                Debug.LogError(">>> 例外的動畫狀態");
                break;
        }
    }
}
