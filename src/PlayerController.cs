/*
 * Runs an endless-runner character on a CharacterController along one of four compass directions.
 * Each frame Update calls Move, which applies velocity, gravity, jumps and sideways lerps for
 * currentDirection, and then InputCheck, which turns keys and mouse swipes into jumps, slides,
 * side hops, mover turns and weapon throws, and also ramps speed. Trigger callbacks collect coins,
 * end the run on hazards, save checkpoints and recycle track blocks: leaving an exit point places
 * and activates the next block, and that block's entry point retires the current one. GameOver
 * switches to ragdoll and saves counts to PlayerPrefs; NewLife and Timer restore the last
 * checkpoint. Much state is shared through public static flags.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour
{

   private CharacterController characterController;


   /// <summary>
   /// Track block pool. GetNextBlock indexes 0 to 4 early and 6 to 16 later, so the array needs at
   /// least 17 entries; Start takes the first active entry as the current block.
   /// </summary>
   public GameObject[] blocks;
   public GameObject gameOver;
   public GameObject ninjaWeaponPool;
   public GameObject spiderPool;
   public GameObject coinPool;
   public GameObject player_dummy;
   public GameObject particle_1;
   public GameObject particle_2;

   private PlayerDummy playerDummy;



   /// <summary>
   /// Sized in Awake from the pool's child count; ThrowWeapon fills each slot with the pool child
   /// at the same index.
   /// </summary>
   private GameObject[] ninjaWeapons;

   /// <summary>
   /// The block the player is on and the block already placed ahead. nextBlock is null only between
   /// entering a block's entry point and leaving its exit point, so OnTriggerExit spawns at most
   /// one block ahead.
   /// </summary>
   private GameObject currectBlock;
   private GameObject nextBlock;


   public float gravity;
   /// <summary>
   /// Copy of gravity taken in Start, which Unboost restores after Boost sets gravity to zero.
   /// </summary>
   public float gravityTemp;
   public float speed;
   public float jumpPower;
   public float sideJumpPower;
   public float maxSpeed;

   /// <summary>
   /// Drag threshold in screen pixels: a release within 20 pixels on both axes is a tap, and more
   /// than 20 on either axis is a swipe.
   /// </summary>
   public static float gestureSize = 20F;
   private float gestureX;
   private float gestureY;

   private bool _inputJump;
   /// <summary>
   /// While set, InputCheck forces speed to 0 every frame; GameOver, NewLife and PlayerPause set
   /// it, and Timer and PlayerRun clear it.
   /// </summary>
   private bool _speed_0;


   private Animator anim;
   private bool _mouseDown;

   /// <summary>
   /// Turns made on the current mover. Update clears _onMover while this is above 0, so one mover
   /// allows one turn until OnTriggerExit resets it.
   /// </summary>
   private int moveLR = 0;

   private int random;
   /// <summary>
   /// One of N, E, S, W. InputCheck derives it from the yaw, and Move snaps the yaw back to it and
   /// picks the velocity axis and probe vectors from it.
   /// </summary>
   public static string currentDirection;

   private RaycastHit hit;
   private RaycastHit hitLeft;
   private RaycastHit hitRight;
   private RaycastHit hitForward;
   private RaycastHit hitMoverLeft;
   private RaycastHit hitMoverRight;
   private RaycastHit hitDown;

   public static bool _onMover;
   public static bool _grounded;
   public static bool _gameOver;
   public static bool _gamePause;
   public static bool _playerPause;
   public static bool _playerDown;
   public static bool _boost;
   public static bool _boostStart;
   public static bool _playerTouchedByFollowingSpider;
   /// <summary>
   /// Probe vectors that Move rebuilds for the current direction: left and right point 3 units
   /// sideways and 2 down, forward points 3 ahead and 1 down, and the offsets shift a ray origin 3
   /// units back or ahead.
   /// </summary>
   private Vector3 charactorLeft, charactorRight, charactorForward, charactorBackwardOffset, charactorForwardOffset;
   private Vector3 moveDirection = Vector3.zero;
   private Vector3 moveDirectionTemp;
   /// <summary>
   /// Height from the previous frame, which Move uses to detect the moment a jump starts to
   /// descend.
   /// </summary>
   private float playerPosY;
   private bool _playerInair;
   /// <summary>
   /// Targets for the sideways lerp in Move; only x is used from the EW target and only z from the
   /// NS target.
   /// </summary>
   private Vector3 smoothMovePosEW = Vector3.zero;
   private Vector3 smoothMovePosNS = Vector3.zero;
   private bool _smoothMoveNS;
   private bool _smoothMoveEW;

   private Vector2 mouseDownPos = Vector2.zero;
   private Vector2 mouseUpPos = Vector2.zero;

   private float playerSlideOffset;
   /// <summary>
   /// Distance since the last checkpoint or entry point. checkDistance holds the banked total, and
   /// GetDistaceTravelled adds the two.
   /// </summary>
   private float distanceTravelled;
   private float checkDistance;
   private bool _playerSlideOffset;

   /// <summary>
   /// Makes the switch to ragdoll in Update happen once per death.
   /// </summary>
   private bool _gameOver2;


   private Rigidbody[] rigidBody;
   private Component[] comp;

   private SpiderFollowingPlayer spiderFollowingPlayer;

   private int coinCount;
   private int weaponCount;

   private SmoothFollow2 smoothFollow2;
   private Animator cameraAnim;

   public SpriteRenderer shadowSprite;

   /// <summary>
   /// Respawn state captured at checkpoints and entry points and restored by NewLife.
   /// </summary>
   private Vector3 checkPointPosition;
   private Vector3 checkPointRotation;

   private Vector3 checkPointCamPosition;
   private Vector3 checkPointCamRotation;

   private Vector3 lastPos;
   private float checkPointCamHeight;
   /// <summary>
   /// Gap added along the travel axis when the next block is placed relative to the exit point.
   /// </summary>
   private float distaceBtBlocks = 151;
   /// <summary>
   /// Set to 0 or 0.05 by the parity of the block count in GetNextBlock and added to the next
   /// block's height.
   /// </summary>
   private float nextBlockY;
   private string checkPointDir;
   private GameManager gameManager;
   public UILabel timerUI;

   void Awake()
   {
      // Per-frame increments such as the 0.05 speed ramp in InputCheck scale with this frame rate.
      Application.targetFrameRate = 30;
      ninjaWeapons = new GameObject[ninjaWeaponPool.transform.childCount];
   }

   // Use this for initialization
   void Start()
   {
      // Saved before Boost can zero gravity, so that Unboost has a value to restore.
      gravityTemp = gravity;
      _boostStart = true;
      characterController = GetComponent<CharacterController>();
      anim = GetComponent<Animator>();


      playerDummy = player_dummy.GetComponent<PlayerDummy>();
      smoothFollow2 = Camera.main.GetComponent<SmoothFollow2>();
      gameManager = Camera.main.GetComponent<GameManager>();
      cameraAnim = Camera.main.GetComponent<Animator>();

      // Camera animation and follow stay off until CameraAnim switches them on in turn.
      cameraAnim.enabled = false;
      smoothFollow2.enabled = false;
      spiderFollowingPlayer = GameObject.Find("Spider").GetComponent<SpiderFollowingPlayer>();
      currentDirection = "N";
      _grounded = false;


      // Starts the coins and spiders of the first active block only, because the break ends the
      // loop there; currectBlock stays unset if no block is active.
      for (int i = 0; i < blocks.Length; i++)
      {
         if (blocks[i].activeInHierarchy)
         {
            currectBlock = blocks[i];

            for (int j = 0; j < currectBlock.transform.childCount; j++)
            {
               if (currectBlock.transform.GetChild(j).name.Equals("coins"))
               {
                  currectBlock.transform.GetChild(j).GetComponent<Coins>().CoinStart();
               }
               if (currectBlock.transform.GetChild(j).name.Equals("spiders"))
               {
                  currectBlock.transform.GetChild(j).GetComponent<Spiders>().SpiderStart();
               }
            }

            break;
         }
      }




      _onMover = false;
      _grounded = false;
      _gameOver = false;
      _gameOver2 = false;
      _gamePause = false;
      _playerPause = false;
      _playerDown = false;
      GameManager._startPipeBreaking = false;
      _playerTouchedByFollowingSpider = false;

      // GetComponentsInChildren includes this object's own Rigidbody, so every body is made
      // kinematic and then the root's body is switched back. The child bodies stay frozen until
      // the ragdoll switch in Update.
      rigidBody = GetComponentsInChildren<Rigidbody>();
      foreach (Rigidbody r in rigidBody)
      {
         r.isKinematic = true;
      }
      GetComponent<Rigidbody>().isKinematic = false;

      // The run starts slowly; InputCheck then adds 0.05 per frame up to maxSpeed, which is about
      // 1.5 per second at 30 frames per second.
      speed = 2f;


      // Default respawn point used until a checkpoint is reached.
      checkPointPosition = new Vector3(0, 1.8F, -170F);
      checkPointRotation = transform.localEulerAngles;

      timerUI.enabled = false;

      lastPos = transform.position;

      // The counts persist across runs; GameOver writes them back under the same keys.
      coinCount = PlayerPrefs.GetInt("CoinCount");
      weaponCount = PlayerPrefs.GetInt("WeaponCount");

   }

   // Update is called once per frame
   void Update()
   {

      // After one turn on a mover, the flag is cleared every frame, so further swipes take the
      // normal side-hop path.
      if (moveLR > 0)
         _onMover = false;
      // Move runs before InputCheck. A yaw change from a mover turn this frame is therefore read
      // into currentDirection at the end of InputCheck and applied by Move on the next frame.
      Move();
      InputCheck();

      // Runs once per death: the child bodies become physical and the animator and controller
      // stop, so the body falls as a ragdoll until NewLife reverses it.
      if (_playerDown && !_gameOver2)
      {
         foreach (Rigidbody r in rigidBody)
         {
            r.isKinematic = false;
         }
         anim.enabled = false;
         _gameOver2 = true;
         GetComponent<CharacterController>().enabled = false;

      }

      if (Input.GetMouseButtonUp(0))
      {
         _mouseDown = false;
      }

      if (!_playerDown)
      {
         // Summed frame by frame rather than measured from a start point, so the distance follows
         // turns along the path.
         distanceTravelled = distanceTravelled + Vector3.Distance(transform.position, lastPos);
         lastPos = transform.position;
      }
   }

   /// <summary>
   /// Draws the side and forward probe vectors in the Scene view from points around the player.
   /// </summary>
   void OnDrawGizmos()
   {
      Gizmos.color = Color.green;
      Gizmos.DrawRay(transform.position + Vector3.up * 3F + charactorLeft * 0.5F, charactorLeft);
      Gizmos.DrawRay(transform.position + Vector3.up * 2.5F + charactorBackwardOffset, charactorLeft);
      Gizmos.DrawRay(transform.position + Vector3.up * 2F + charactorForwardOffset, charactorLeft);
      Gizmos.DrawRay(transform.position + Vector3.up * 2F + charactorForwardOffset * 2, charactorLeft);

      Gizmos.color = Color.blue;
      Gizmos.DrawRay(transform.position + Vector3.up * 2F, charactorForward);

      Gizmos.color = Color.red;
      Gizmos.DrawRay(transform.position + Vector3.up * 2F, charactorRight);
      Gizmos.DrawRay(transform.position + Vector3.up * 2F + charactorBackwardOffset, charactorRight);
      Gizmos.DrawRay(transform.position + Vector3.up * 2F + charactorForwardOffset, charactorRight);
      Gizmos.DrawRay(transform.position + Vector3.up * 2F + charactorForwardOffset * 2, charactorRight);
   }

   //----------------FUNCTIONS--------------

   private void ThrowWeapon()
   {
      // Takes the first inactive pool child. If every weapon is already active, nothing is thrown
      // and the count does not drop.
      for (int i = 0; i < ninjaWeaponPool.transform.childCount; i++)
      {
         if (!ninjaWeaponPool.transform.GetChild(i).gameObject.activeInHierarchy)
         {


            ninjaWeapons[i] = ninjaWeaponPool.transform.GetChild(i).gameObject;
            // The weapon spawns one unit above the player and moves horizontally at five times the
            // player's velocity; heading N at speed 18, that gives 90 along z.
            ninjaWeapons[i].transform.position = transform.position + Vector3.up;
            ninjaWeapons[i].transform.rotation = Quaternion.Euler(270, 0, 0);
            ninjaWeapons[i].SetActive(true);
            ninjaWeapons[i].GetComponent<Rigidbody>().velocity = Vector3.zero;
            ninjaWeapons[i].GetComponent<Rigidbody>().velocity = new Vector3(moveDirection.x * 5f, 0f, moveDirection.z * 5f);

            weaponCount--;
            gameManager.WeaponThrowSound();
            break;

         }
      }
   }

   private void MoveRightOnMover()
   {
      // Four parallel rays start 3 units up and half a probe step to the side: one level with the
      // player, one behind and two ahead, each reaching 12 units. The short-circuit || stops at
      // the first ray that hits, and that hit is left in hitMoverRight.
      if (Physics.Raycast(transform.position + Vector3.up * 3F + (charactorRight) * 0.5F, charactorRight, out hitMoverRight, 12F)
        || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorBackwardOffset) + (charactorRight) * 0.5F, charactorRight, out hitMoverRight, 12F)
        || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset) + (charactorRight) * 0.5F, charactorRight, out hitMoverRight, 12F)
        || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset * 2) + (charactorRight) * 0.5F, charactorRight, out hitMoverRight, 12F))
      {


         // On a path collider, the player snaps to the collider's z when heading N or S, or to its
         // x when heading E or W, and then turns 90 degrees clockwise. For example, yaw 0 becomes
         // 90, which InputCheck reads as E.
         if (hitMoverRight.collider != null && hitMoverRight.collider.tag == "path_collider")
         {
            switch (currentDirection)
            {
               case "N":
                  transform.position = new Vector3(transform.position.x, transform.position.y, hitMoverRight.transform.position.z);
                  break;
               case "S":
                  transform.position = new Vector3(transform.position.x, transform.position.y, hitMoverRight.transform.position.z);
                  break;
               case "W":
                  transform.position = new Vector3(hitMoverRight.transform.position.x, transform.position.y, transform.position.z);
                  break;
               case "E":
                  transform.position = new Vector3(hitMoverRight.transform.position.x, transform.position.y, transform.position.z);
                  break;
               default:

                  break;
            }
            transform.eulerAngles = new Vector3(0, (transform.eulerAngles.y + 90F) % 360F, 0);
            // Counted so that Update blocks further mover turns until the mover is left.
            moveLR++;
            gameManager.SwipeSound();
         }
         Debug.Log(hitMoverRight.collider.tag + " " + hitMoverRight.collider.name);
      }
   }

   private void MoveRight()
   {
      // One ray starts 3 units up, 3.6 units ahead (1.2 times the forward offset) and half a probe
      // step to the right, and is cast along the right probe for 8.55 units.
      if (Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset * 1.2F) + (charactorRight) * 0.5F, charactorRight, out hitRight, 8.55F))
      {
         if (hitRight.collider != null && hitRight.collider.tag == "path_collider")
         {
            // Sideways hop: an upward kick plus a lerp in Move toward the hit object's x when
            // heading N or S, or toward its z when heading E or W.
            moveDirection.y = sideJumpPower;
            if (currentDirection == "N" || currentDirection == "S")
            {
               _smoothMoveEW = true;
               smoothMovePosEW = hitRight.transform.position;
            }
            else
            {
               _smoothMoveNS = true;
               smoothMovePosNS = hitRight.transform.position;
            }
            anim.SetTrigger(HashIDs.playerRightSwitch);
            gameManager.SwipeSound();
         }
      }
      else
      {
         Debug.Log("fall Downl");
         // With no path found, the player still slides toward a point two probe steps to the
         // right, with no upward kick; heading N, that point is 6 units along +x.
         if (currentDirection == "N" || currentDirection == "S")
         {
            _smoothMoveEW = true;
            smoothMovePosEW = transform.position + new Vector3(charactorRight.x, 0F, charactorRight.z) * 2F;
         }
         else
         {
            _smoothMoveNS = true;
            smoothMovePosNS = transform.position + new Vector3(charactorRight.x, 0F, charactorRight.z) * 2F;
         }
         anim.SetTrigger(HashIDs.playerRightSwitch);
      }
   }

   private void MoveLeftOnMover()
   {
      if (Physics.Raycast(transform.position + Vector3.up * 3F + (charactorLeft) * 0.5F, charactorLeft, out hitMoverLeft, 12F)
          || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorBackwardOffset) + (charactorLeft) * 0.5F, charactorLeft, out hitMoverLeft, 12F)
          || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset) + (charactorLeft) * 0.5F, charactorLeft, out hitMoverLeft, 12F)
          || Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset * 2) + (charactorLeft) * 0.5F, charactorLeft, out hitMoverLeft, 12F))
      {


         if (hitMoverLeft.collider != null && hitMoverLeft.collider.tag == "path_collider")
         {
            switch (currentDirection)
            {
               case "N":
                  transform.position = new Vector3(transform.position.x, transform.position.y, hitMoverLeft.transform.position.z);
                  break;
               case "S":
                  transform.position = new Vector3(transform.position.x, transform.position.y, hitMoverLeft.transform.position.z);
                  break;
               case "W":
                  transform.position = new Vector3(hitMoverLeft.transform.position.x, transform.position.y, transform.position.z);
                  break;
               case "E":
                  transform.position = new Vector3(hitMoverLeft.transform.position.x, transform.position.y, transform.position.z);
                  break;
               default:

                  break;
            }
            // Counter-clockwise turn kept within 0 to 360: yaw 0 gives (0 - 90 + 360) % 360 = 270,
            // which InputCheck reads as W.
            transform.eulerAngles = new Vector3(0, (transform.eulerAngles.y - 90F + 360F) % 360F, 0);
            moveLR++;
            gameManager.SwipeSound();
         }
         Debug.Log(hitMoverLeft.collider.tag + " " + hitMoverLeft.collider.name);
      }
   }

   private void MoveLeft()
   {
      // Mirrors MoveRight, but the ray starts at 1.1 times the forward offset, 3.3 units ahead.
      if (Physics.Raycast(transform.position + Vector3.up * 3F + (charactorForwardOffset * 1.1F) + (charactorLeft) * 0.5F, charactorLeft, out hitLeft, 8.55F))
      {
         if (hitLeft.collider != null && hitLeft.collider.tag == "path_collider")
         {
            moveDirection.y = sideJumpPower;
            if (currentDirection == "N" || currentDirection == "S")
            {
               _smoothMoveEW = true;
               smoothMovePosEW = hitLeft.transform.position;
            }


            else
            {
               _smoothMoveNS = true;
               smoothMovePosNS = hitLeft.transform.position;
            }
            anim.SetTrigger(HashIDs.playerLeftSwitch);
            gameManager.SwipeSound();
         }
      }
      else
      {
         Debug.Log("fall Downl");
         if (currentDirection == "N" || currentDirection == "S")
         {
            _smoothMoveEW = true;
            smoothMovePosEW = transform.position + new Vector3(charactorLeft.x, 0F, charactorLeft.z) * 2F;
         }
         else
         {
            _smoothMoveNS = true;
            smoothMovePosNS = transform.position + new Vector3(charactorLeft.x, 0F, charactorLeft.z) * 2F;
         }
         anim.SetTrigger(HashIDs.playerLeftSwitch);
      }
   }

   private void MoveUp()
   {
      // Only a request: Move applies jumpPower if the player is grounded and clears the request
      // while airborne.
      _inputJump = true;
      gameManager.SwipeUpSound();
   }

   private void MoveDown()
   {

      // Ignored while a slide is running. The collider is shrunk here, and InputCheck restores it
      // after about one second.
      if (!_playerSlideOffset)
      {
         characterController.center = new Vector3(0F, 0.035F, 0F);
         characterController.height = 0.08F;
         anim.SetTrigger(HashIDs.playerSlide);
         _playerSlideOffset = true;
         gameManager.RockSlideSound();
      }



   }



   private void InputCheck()
   {

      // Keyboard moves need GameManager._inputDetect and a player that is alive and not paused.
      if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Space))
      {
         if (GameManager._inputDetect && !_gameOver && !_playerDown && !_playerPause)
         {
            MoveUp();
         }
      }

      if (Input.GetKeyDown(KeyCode.DownArrow))
      {
         if (GameManager._inputDetect && !_gameOver && !_playerDown && !_playerPause)
         {
            MoveDown();
         }
      }

      if (Input.GetKeyDown(KeyCode.LeftArrow))
      {
         if (GameManager._inputDetect && !_gameOver && !_playerDown && !_playerPause)
         {
            if (_onMover)
            {
               MoveLeftOnMover();
            }
            else
            {
               MoveLeft();
            }

         }
      }

      if (Input.GetKeyDown(KeyCode.RightArrow))
      {
         if (GameManager._inputDetect && !_gameOver && !_playerDown && !_playerPause)
         {
            if (_onMover)
            {
               MoveRightOnMover();
            }
            else
            {
               MoveRight();
            }
         }
      }


      // Throwing needs a positive weaponCount but does not check GameManager._inputDetect.
      if (Input.GetKeyDown(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.RightControl))
      {
         if (!_gameOver && !_playerDown && !_playerPause && weaponCount > 0)
         {
            ThrowWeapon();
         }
      }
      //---------------------GESTURES-----------------

      if (Input.GetMouseButtonDown(0))
      {
         _mouseDown = true;
         mouseDownPos = Input.mousePosition;
      }

      // On release, the drag since the press, in pixels, decides between a tap and a swipe.
      if (Input.GetMouseButtonUp(0) && _mouseDown && GameManager._inputDetect)
      {

         mouseUpPos = Input.mousePosition;
         gestureX = mouseUpPos.x - mouseDownPos.x;
         gestureY = mouseUpPos.y - mouseDownPos.y;

         // A tap throws a weapon. A drag of exactly gestureSize on one axis with less on the
         // other, such as (20, 5), matches neither branch.
         if (Mathf.Abs(gestureX) < gestureSize && (Mathf.Abs(gestureY)) < gestureSize)
         {
            if (!_gameOver && !_playerDown && !_playerPause && weaponCount > 0)
            {
               ThrowWeapon();
            }
         }
         // For a swipe, the larger axis decides: a drag of (40, -10) moves right and (5, -30)
         // slides. Swipes check only _playerDown, not pause or game over.
         if (Mathf.Abs(gestureX) > gestureSize || Mathf.Abs(gestureY) > gestureSize)
         {
            if (!_playerDown)
            {
               if (Mathf.Abs(gestureX) > Mathf.Abs(gestureY))
               {
                  if (gestureX > 0)
                  {
                     if (_onMover)
                     {
                        Debug.Log("Right");
                        MoveRightOnMover();
                     }
                     else
                     {
                        MoveRight();
                     }

                  }
                  else
                  {
                     if (_onMover)
                     {
                        Debug.Log("Left");
                        MoveLeftOnMover();
                     }
                     else
                     {
                        MoveLeft();
                     }

                  }
               }
               else
               {
                  if (gestureY > 0)
                  {
                     MoveUp();
                  }
                  else
                  {
                     MoveDown();
                  }
               }
            }
         }
         _mouseDown = false;
      }

      // Slide timer: deltaTime accumulates until it passes 1 second, and then the collider returns
      // to height 0.17 centred at 0.08.
      if (_playerSlideOffset)
      {
         playerSlideOffset = playerSlideOffset + Time.deltaTime;
         if (playerSlideOffset > 1F)
         {
            characterController.center = new Vector3(0F, 0.08F, 0F);
            characterController.height = 0.17F;
            playerSlideOffset = 0F;
            _playerSlideOffset = false;
         }
      }


      // Boost overrides the ramp with twice maxSpeed. While the player is down or _speed_0 is set,
      // speed is held at 0.
      if (!_playerDown && !_speed_0)
      {
         speed = speed + 0.05F;
         if (speed > maxSpeed)
            speed = maxSpeed;

         if (_boost)
         {
            speed = 2F * maxSpeed;
         }
      }

      else
      {
         speed = 0;
      }

      // Maps yaw to a direction with a 5-degree window. eulerAngles.y lies in 0 to 360, so 92
      // gives E and 268 gives W, and a yaw outside every window leaves currentDirection unchanged.
      if (transform.eulerAngles.y < 5 && transform.eulerAngles.y > -5)
      {
         currentDirection = "N";
      }
      else if (transform.eulerAngles.y < 95 && transform.eulerAngles.y > 85)
      {
         currentDirection = "E";
      }
      else if (transform.eulerAngles.y < 185 && transform.eulerAngles.y > 175)
      {
         currentDirection = "S";
      }
      else if (transform.eulerAngles.y < 275 && transform.eulerAngles.y > 265)
      {
         currentDirection = "W";
      }


   }

   private void Move()
   {
      // Snaps the yaw to the exact angle for currentDirection, puts speed on the travel axis and
      // rebuilds the probe vectors; the default case changes none of these.
      switch (currentDirection)
      {
         case "N":
            transform.eulerAngles = new Vector3(0, 0, 0);
            moveDirection.x = 0;
            moveDirection.z = speed;

            charactorLeft = new Vector3(-3F, -2F, 0F);
            charactorRight = new Vector3(3F, -2F, 0F);
            charactorForward = new Vector3(0F, -1F, 3F);
            charactorBackwardOffset = new Vector3(0F, 0F, -3F);
            charactorForwardOffset = new Vector3(0F, 0F, 3F);
            break;

         case "S":

            transform.eulerAngles = new Vector3(0, 180F, 0);
            moveDirection.x = 0;
            moveDirection.z = -speed;

            charactorLeft = new Vector3(3F, -2F, 0F);
            charactorRight = new Vector3(-3F, -2F, 0F);
            charactorForward = new Vector3(0F, -1F, -3F);
            charactorBackwardOffset = new Vector3(0F, 0F, 3F);
            charactorForwardOffset = new Vector3(0F, 0F, -3F);

            break;

         case "W":

            transform.eulerAngles = new Vector3(0, -90, 0);
            moveDirection.z = 0;
            moveDirection.x = -speed;

            charactorLeft = new Vector3(0F, -2F, -3F);
            charactorRight = new Vector3(0F, -2F, 3F);
            charactorForward = new Vector3(-3F, -1F, 0F);
            charactorBackwardOffset = new Vector3(3F, 0F, 0F);
            charactorForwardOffset = new Vector3(-3F, 0F, 0F);
            break;

         case "E":

            transform.eulerAngles = new Vector3(0, 90F, 0);
            moveDirection.z = 0;
            moveDirection.x = speed;

            charactorLeft = new Vector3(0F, -2F, 3F);
            charactorRight = new Vector3(0F, -2F, -3F);
            charactorForward = new Vector3(3F, -1F, 0F);
            charactorBackwardOffset = new Vector3(-3F, 0F, 0F);
            charactorForwardOffset = new Vector3(3F, 0F, 0F);
            break;

         default:

            break;

      }


      // Slide particles show only while the player is grounded, in the player_slide state and
      // allowed to move.
      if (characterController.isGrounded && anim.GetCurrentAnimatorStateInfo(0).IsName("player_slide") && !_speed_0)
      {
         particle_1.SetActive(true);
         particle_2.SetActive(true);
      }

      else
      {
         particle_1.SetActive(false);
         particle_2.SetActive(false);
      }

      if (characterController.isGrounded)
      {
         if (_inputJump)
         {

            // Jump: vertical speed becomes jumpPower, with the slide-jump trigger if a slide is
            // running; _playerInair arms the descent check below.
            moveDirection.y = jumpPower;
            anim.speed = 3F;

            if (_playerSlideOffset)
            {
               anim.SetTrigger(HashIDs.playerSlideJump);
            }
            else
            {
               anim.SetTrigger(HashIDs.playerJump);
            }
            _playerInair = true;
         }
         // The animation rate follows speed: the animator runs at 1 at speed 18 and at half rate
         // at speed 9.
         anim.speed = speed / 18F;

         shadowSprite.enabled = true;
      }
      else
      {
         // While airborne, vertical speed drops by gravity times 50 per second, and any pending
         // jump request is dropped.
         moveDirection.y -= gravity * Time.deltaTime * 50F;
         _inputJump = false;

         shadowSprite.enabled = false;

      }

      // Dropping below height 0.9 ends the run.
      if (transform.position.y < 0.9F && !_playerDown)
      {
         GameManager._cameraForward = true;

         GameOver();
      }

      // On the first frame the height falls after a jump, the animator is nearly frozen and the
      // in-air trigger fires.
      if (playerPosY > transform.position.y && _playerInair)
      {
         anim.speed = 0.0001f;

         anim.SetTrigger(HashIDs.playerInAir);
         _playerInair = false;
      }
      playerPosY = transform.position.y;



      // Velocity moves the CharacterController only while the player is unpaused and alive; the
      // sideways lerps below run regardless.
      if (!_gamePause && !_playerPause && !_playerDown)
      {
         characterController.Move(moveDirection * Time.deltaTime);
      }

      if (_smoothMoveNS)
      {
         // A lerp factor of deltaTime*6 closes about a fifth of the remaining gap per frame at 30
         // fps. Within 0.05, the position snaps and the move ends.
         transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y, smoothMovePosNS.z), Time.deltaTime * 6);
         if (Mathf.Abs(transform.position.z - smoothMovePosNS.z) < 0.05F)
         {
            transform.position = new Vector3(transform.position.x, transform.position.y, smoothMovePosNS.z);
            _smoothMoveNS = false;
         }

      }

      if (_smoothMoveEW)
      {
         transform.position = Vector3.Lerp(transform.position, new Vector3(smoothMovePosEW.x, transform.position.y, transform.position.z), Time.deltaTime * 6);
         if (Mathf.Abs(transform.position.x - smoothMovePosEW.x) < 0.05F)
         {
            transform.position = new Vector3(smoothMovePosEW.x, transform.position.y, transform.position.z);
            _smoothMoveEW = false;
         }
      }
   }


   void OnTriggerEnter(Collider colEnter)
   {
      // Each check below is independent, so one collider can match several of them.
      if (colEnter.tag == "path_edge_trigger")
      {
         // A path edge costs 4 speed, which the ramp in InputCheck wins back over later frames.
         speed -= 4;
         anim.SetTrigger(HashIDs.playerStabling);
         spiderFollowingPlayer.SpiderCloseToPlayer(currentDirection);
         CameraZigZag();
      }

      if (colEnter.tag == "mover")
      {
         _onMover = true;
      }

      // Entering the next block clears pooled coins and spiders whose tag ends in (blockCount - 1)
      // % 2, retires the current block and saves a checkpoint. For example, blockCount 3 gives
      // coin_0.
      if (colEnter.tag == "entry_point")
      {
         for (int i = 0; i < coinPool.transform.childCount; i++)
         {
            if (coinPool.transform.GetChild(i).tag.Equals("coin_" + (GameData.blockCount - 1) % 2))
            {
               coinPool.transform.GetChild(i).gameObject.SetActive(false);
            }
         }

         for (int i = 0; i < spiderPool.transform.childCount; i++)
         {
            if (spiderPool.transform.GetChild(i).tag.Equals("spider_front_" + (GameData.blockCount - 1) % 2))
            {
               spiderPool.transform.GetChild(i).gameObject.SetActive(false);
            }
         }


         currectBlock.SetActive(false);
         currectBlock = nextBlock;
         // A null nextBlock lets the next exit point spawn a fresh block.
         nextBlock = null;

         // The respawn point is two forward probes ahead of the trigger and 8 down. Heading N, the
         // probe (0, -1, 3) gives an offset of (0, -10, 6), and NewLife adds 2 up.
         checkPointPosition = colEnter.transform.position + charactorForward * 2F + Vector3.down * 8;
         checkPointRotation = transform.localEulerAngles;

         checkPointDir = currentDirection;

         checkPointCamPosition = Camera.main.transform.position;
         checkPointCamRotation = Camera.main.transform.localEulerAngles;
         checkPointCamHeight = playerDummy.GetHeight();

         // Banks the running distance so that GetDistaceTravelled keeps the total.
         checkDistance = checkDistance + distanceTravelled;
         distanceTravelled = 0;

      }

      if (colEnter.tag == "danger_board")
      {
         GameManager._cameraBehind = true;
         GameOver();
      }

      if (colEnter.name == "explosion_point_enter")
      {
         GameManager._startPipeBreaking = true;
         GameManager._recordReposition = true;
      }

      if (colEnter.name == "explosion_point_exit")
      {
         GameManager._playReposition = true;
      }

      // Deactivating the coin stops the same coin counting twice.
      if (colEnter.tag.Equals("coin_0") || colEnter.tag.Equals("coin_1"))
      {
         gameManager.CoinSound();
         coinCount++;
         colEnter.gameObject.SetActive(false);
      }

      if (colEnter.tag == "spider_front_col")
      {
         GameManager._spiderPlay = true;
      }

      if (colEnter.tag == "spider_back_col")
      {
         GameManager._spiderPause = true;
      }

      if (colEnter.tag == "toxis_gas")
      {
         Debug.Log("Toxis gas ");
         anim.SetTrigger(HashIDs.playerStabling);
      }

      if (colEnter.tag == "wood_barrel")
      {
         GameManager._cameraBehind = true;
         GameOver();
      }

      if (colEnter.tag == "spider_main")
      {
         _playerTouchedByFollowingSpider = true;
      }

      if (colEnter.tag.Equals("un_boost"))
      {
         // The un_boost collider's position also sets where the player lands.
         Unboost(colEnter.transform.position);
      }

      if (colEnter.name == "camera_height_2")
      {
         // Camera height triggers are ignored during boost, which sets its own height of 12.
         if (!_boost)
            playerDummy.SetHeight(2F);
      }

      if (colEnter.name == "camera_height_4")
      {
         if (!_boost)
            playerDummy.SetHeight(4F);
      }

      if (colEnter.name == "camera_height_6")
      {
         if (!_boost)
            playerDummy.SetHeight(6F);
      }

      if (colEnter.name == "camera_height_11")
      {
         if (!_boost)
            playerDummy.SetHeight(11F);
      }

      if (colEnter.name == "camera_height_0")
      {
         if (!_boost)
            playerDummy.SetHeight(-1F);
      }

      if (colEnter.tag.Equals("check_point"))
      {
         // Same checkpoint capture as at an entry point, without any block changes.
         checkPointPosition = colEnter.transform.position + charactorForward * 2F + Vector3.down * 8;
         checkPointRotation = transform.localEulerAngles;

         checkPointDir = currentDirection;

         checkPointCamPosition = Camera.main.transform.position;
         checkPointCamRotation = Camera.main.transform.localEulerAngles;
         checkPointCamHeight = playerDummy.GetHeight();
         Debug.Log("Check Point");

         checkDistance = checkDistance + distanceTravelled;
         distanceTravelled = 0;

      }

   }

   void OnTriggerExit(Collider colExit)
   {
      if (colExit.tag == "mover")
      {
         // Leaving a mover allows a turn on the next one.
         moveLR = 0;
         _onMover = false;
      }

      if (colExit.tag == "exit_point")
      {
         // A second exit while nextBlock is set does nothing.
         if (nextBlock == null)
         {
            // Incremented before GetNextBlock, whose height parity reads it; the entry-point tag
            // suffix reads it later.
            GameData.blockCount++;

            nextBlock = GetNextBlock();
            nextBlock.SetActive(true);
            switch (currentDirection)
            {
               case "N":
                  // The rotation is set before the entry child's position is read, so the offset
                  // from the block origin to the entry point reflects the new facing.
                  nextBlock.transform.eulerAngles = new Vector3(0, 0, 0);
                  for (int i = 0; i < nextBlock.transform.childCount; i++)
                  {
                     if (nextBlock.transform.GetChild(i).gameObject.tag == "entry_point")
                     {
                        // Places the block so that its entry point lands at the exit's x and z
                        // plus 151 along the travel axis, at height 10 plus nextBlockY. The term
                        // block position minus entry position turns this entry-point target into a
                        // block origin.
                        nextBlock.transform.position = new Vector3(colExit.transform.position.x, 10, colExit.transform.position.z) + (nextBlock.transform.position - nextBlock.transform.GetChild(i).position) + new Vector3(0, nextBlockY, distaceBtBlocks);
                        break;
                     }
                  }

                  break;

               case "S":

                  nextBlock.transform.eulerAngles = new Vector3(0, 180F, 0);
                  for (int i = 0; i < nextBlock.transform.childCount; i++)
                  {
                     if (nextBlock.transform.GetChild(i).gameObject.tag == "entry_point")
                     {
                        nextBlock.transform.position = new Vector3(colExit.transform.position.x, 10, colExit.transform.position.z) + (nextBlock.transform.position - nextBlock.transform.GetChild(i).position) + new Vector3(0, nextBlockY, -distaceBtBlocks);
                        break;
                     }
                  }

                  break;

               case "W":

                  nextBlock.transform.eulerAngles = new Vector3(0, -90, 0);
                  for (int i = 0; i < nextBlock.transform.childCount; i++)
                  {
                     if (nextBlock.transform.GetChild(i).gameObject.tag == "entry_point")
                     {
                        nextBlock.transform.position = new Vector3(colExit.transform.position.x, 10, colExit.transform.position.z) + (nextBlock.transform.position - nextBlock.transform.GetChild(i).position) + new Vector3(-distaceBtBlocks, nextBlockY, 0);
                        break;
                     }
                  }

                  break;

               case "E":

                  nextBlock.transform.eulerAngles = new Vector3(0, 90F, 0);
                  for (int i = 0; i < nextBlock.transform.childCount; i++)
                  {
                     if (nextBlock.transform.GetChild(i).gameObject.tag == "entry_point")
                     {
                        nextBlock.transform.position = new Vector3(colExit.transform.position.x, 10, colExit.transform.position.z) + (nextBlock.transform.position - nextBlock.transform.GetChild(i).position) + new Vector3(distaceBtBlocks, nextBlockY, 0);
                        break;
                     }
                  }

                  break;

               default:

                  break;
            }

            // The new block's coins and spiders are started only after the block is positioned.
            for (int j = 0; j < nextBlock.transform.childCount; j++)
            {
               if (nextBlock.transform.GetChild(j).name.Equals("coins"))
               {
                  nextBlock.transform.GetChild(j).GetComponent<Coins>().CoinStart();
               }
               if (nextBlock.transform.GetChild(j).name.Equals("spiders"))
               {
                  nextBlock.transform.GetChild(j).GetComponent<Spiders>().SpiderStart();
               }
            }

         }
      }

   }

   void OnControllerColliderHit(ControllerColliderHit cchit)
   {

      // Touching these colliders through the controller, rather than through a trigger, ends the
      // run.
      if (cchit.collider.name == "downfall_object" || cchit.collider.name == "broken_civer_part" || cchit.collider.tag == "spider_collider")
      {
         GameManager._cameraBehind = true;
         GameOver();
      }

      if (cchit.collider.tag.Equals("spider_main"))
      {
         _playerTouchedByFollowingSpider = true;
         Debug.Log("Player Touched");
      }

   }

   void CameraZigZag()
   {

   }

   /// <summary>
   /// Sets the down flags, so Update ragdolls the body and input stops. It also tells GameManager,
   /// clears _playerEnter on every pooled spider and saves the coin and weapon counts.
   /// </summary>
   void GameOver()
   {

      _playerDown = true;
      _speed_0 = true;
      gameManager.GameOver();
      for (int i = 0; i < spiderPool.transform.childCount; i++)
      {
         spiderPool.transform.GetChild(i).gameObject.GetComponent<Spider>()._playerEnter = false;
      }

      PlayerPrefs.SetInt("CoinCount", coinCount);
      PlayerPrefs.SetInt("WeaponCount", weaponCount);
   }



   /// <summary>
   /// Resumes from the last checkpoint. The player is held at speed 0 while the Timer coroutine
   /// counts down and then releases them.
   /// </summary>
   public void NewLife()
   {
      _speed_0 = true;
      _onMover = false;
      _gameOver = false;
      _gameOver2 = false;
      _playerDown = false;



      _playerTouchedByFollowingSpider = false;

      // The position is set here and twice more in Timer, so drift during the countdown is undone.
      transform.position = checkPointPosition + Vector3.up * 2F;

      foreach (Rigidbody r in rigidBody)
      {
         r.isKinematic = true;
      }



      GameManager._newLife = true;

      anim.enabled = true;
      GetComponent<Rigidbody>().isKinematic = false;
      GetComponent<CharacterController>().enabled = true;

      gameOver.SetActive(false);
      // Because _speed_0 is set, InputCheck keeps forcing speed to 0 until Timer clears the flag.
      speed = 18F;

      _smoothMoveEW = false;
      _smoothMoveNS = false;


      transform.localEulerAngles = checkPointRotation;
      // Restoring the direction together with the yaw stops Move from snapping back to the
      // direction held at death.
      currentDirection = checkPointDir;
      
      Camera.main.transform.position = checkPointCamPosition;
      Camera.main.transform.localEulerAngles = checkPointCamRotation;
      playerDummy.SetHeight(checkPointCamHeight);
      playerDummy.NewLife();


      StartCoroutine("Timer");

      lastPos = transform.position;
      distanceTravelled = 0;

   }

   /// <summary>
   /// Counts down 3, 2, 1 over about 3.1 seconds; only after that do speed and _speed_0 let the
   /// player run again.
   /// </summary>
   IEnumerator Timer()
   {
      yield return new WaitForSeconds(0.1F);
      transform.position = checkPointPosition + Vector3.up * 2F;
      foreach (Rigidbody r in rigidBody)
      {
         r.isKinematic = true;
      }


      timerUI.enabled = true;
      timerUI.text = "3";
      yield return new WaitForSeconds(1F);
      timerUI.text = "2";
      yield return new WaitForSeconds(1F);
      timerUI.text = "1";
      foreach (Rigidbody r in rigidBody)
      {
         r.isKinematic = true;
      }

      GetComponent<Rigidbody>().isKinematic = false;
      GetComponent<CharacterController>().enabled = true;
      yield return new WaitForSeconds(1F);

      transform.position = checkPointPosition + Vector3.up * 2F;
      timerUI.enabled = false;

      speed = 18F;
      _speed_0 = false;


      _playerTouchedByFollowingSpider = false;
      _playerDown = false;
      GameManager._newLife = false;


   }



   /// <summary>
   /// Stores the velocity for PlayerRun to restore. _playerTouchedByFollowingSpider is set here and
   /// cleared in PlayerRun.
   /// </summary>
   public void PlayerPause()
   {
      _speed_0 = true;
      _playerPause = true;
      _playerTouchedByFollowingSpider = true;
      moveDirectionTemp = moveDirection;
   }

   public void PlayerRun()
   {
      _speed_0 = false;
      speed = 18F;
      _playerPause = false;
      _playerTouchedByFollowingSpider = false;
      moveDirection = moveDirectionTemp;

   }

   /// <summary>
   /// Refused while _boostStart is false, which lasts for the 3 seconds after Unboost. While
   /// boosted, InputCheck sets speed to twice maxSpeed every frame, so the 50 here lasts only until
   /// its next call.
   /// </summary>
   public void Boost()
   {
      if (_boostStart)
      {
         _boost = true;
         Debug.Log("Boost");
         gravity = 0F;
         speed = 50F;
         moveDirection.y = 0F;
         playerDummy.SetHeight(12F);
         transform.position = new Vector3(transform.position.x, 15F, transform.position.z);
         anim.StartPlayback();
         // Collisions between layers 8 and 13 stay off until BoostWait turns them back on.
         Physics.IgnoreLayerCollision(8, 13, true);
      }

   }

   /// <summary>
   /// Snaps x and z to the trigger's position, keeps the current height and restores gravity, so
   /// the player drops back.
   /// </summary>
   void Unboost(Vector3 pos)
   {
      _boost = false;
      _boostStart = false;
      Debug.Log("UnBoost");
      gravity = gravityTemp;
      anim.StopPlayback();
      speed = 18F;
      transform.position = new Vector3(pos.x, transform.position.y, pos.z);
      playerDummy.SetHeight(-1F);
      StartCoroutine("BoostWait");

   }

   IEnumerator BoostWait()
   {
      yield return new WaitForSeconds(3F);
      _boostStart = true;
      Physics.IgnoreLayerCollision(8, 13, false);

   }

   /// <summary>
   /// Intro sequence: slow start, camera animation for 2.6 seconds, then the follow camera.
   /// </summary>
   public IEnumerator CameraAnim()
   {
      speed = 4.3F;
      yield return new WaitForSeconds(0.9F);
      cameraAnim.enabled = true;
      yield return new WaitForSeconds(2.6F);
      cameraAnim.enabled = false;
      smoothFollow2.enabled = true;
      // Moves the current total into checkDistance before zeroing the running part, so the total
      // stays the same.
      checkDistance = GetDistaceTravelled();
      distanceTravelled = 0;
   }

   //---------------GETTER SETTER AREA--------------

   public int GetCoinCount()
   {
      return coinCount;
   }

   public void SetCoinCount(int x)
   {
      coinCount = x;
   }

   public int GetWeaponCount()
   {
      return weaponCount;
   }

   public void SetWeaponCount(int x)
   {
      weaponCount = x;
   }

   public Vector3 PlayerDir()
   {
      return charactorForward;
   }

   public int GetDistaceTravelled()
   {
      // Truncated to whole units: 12.9 + 300 gives 312.
      return (int)(distanceTravelled + checkDistance);
   }

   /// <summary>
   /// If the current distance beats the stored best, it is stored and the method calls itself once.
   /// That call finds no improvement and returns the stored value.
   /// </summary>
   public int GetHighestDistace()
   {
      int x = PlayerPrefs.GetInt("bestScore");
      if (GetDistaceTravelled() > x)
      {
         PlayerPrefs.SetInt("bestScore", GetDistaceTravelled());
         x = GetHighestDistace();
      }
      return x;
   }

   GameObject GetNextBlock()
   {
      // Ranges from 0 to 1000, since Random.value can return 1.
      random = (int)(Random.value * 1000);

      // Each new block raises the speed cap by 0.5.
      maxSpeed = maxSpeed + 0.5F;
      if (GameData.blockCount % 2 == 0)
      {
         nextBlockY = 0F;
      }
      else
      {
         nextBlockY = 0.05F;
      }

      // Under 1200 units the pick comes from blocks 0 to 4, otherwise from 6 to 16. If the pick is
      // active, the index two further on is used instead; random 737 gives index 2, then 4.
      if (GetDistaceTravelled() < 1200)
      {
         if (!blocks[random % 5].activeInHierarchy)
         {
            return blocks[random % 5];
         }
         else
         {
            return blocks[(random + 2) % 5];
         }
      }
      else
      {

         if (!blocks[6 + random % 11].activeInHierarchy)
         {
            return blocks[6 + random % 11];
         }
         else
         {
            return blocks[6 + (random + 2) % 11];
         }
      }

   }
}
