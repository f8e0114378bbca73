/*
 * Runs a match in the Unity scene: Start builds both players from the names left in ButtonManager,
 * then the Board, the tile objects and the first list of legal moves. Update applies a pending
 * input once it is found in that list, and then asks for the next input from the player whose side
 * owns the head of board.moveOrder. setInput gets tile coordinates (the wait control is set up
 * with (-2, -2)) and turns one or two of them into a destination and target pair. updateImages
 * redraws creatures and highlights after each change, and the scene returns to "Menu" once a
 * single side remains.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameLogic : MonoBehaviour
{

    public GameObject grass;
    public GameObject water;
    public GameObject rock;
    public GameObject pavement;
    public GameObject marsh;
    /// <summary>
    /// Prefab for the wait control; createImage places it beside the board with the coordinates
    /// (-2, -2), which Board.move treats as waiting.
    /// </summary>
    public GameObject waitButton;


    /// <summary>
    /// Creature prefabs chosen by name in updateImages, which marks the side by enabling the sprite
    /// renderer of child 0 or child 1.
    /// </summary>
    public GameObject ranged;
    public GameObject flying;
    public GameObject pikeman;
    public GameObject swordsman;
    public GameObject horseman;

    /// <summary>
    /// Black shades mark move destinations and red shades mark attack targets.
    /// </summary>
    public GameObject redShade;
    public GameObject blackShade;

    /// <summary>
    /// Half-extents of the view and the hex spacing, filled by getDimensions and used by getPos.
    /// </summary>
    private float screenHeight;
    private float screenWidth;
    private float tileWidth;
    private float tileHeight;
    private Player p1;
    private Player p2;
    private State state;
    /// <summary>
    /// Target picked by the first click, kept until a destination is clicked in waitingAttack.
    /// </summary>
    private Tuple<int, int> attackInput;
    /// <summary>
    /// Pending action: x is the destination, and y is the attacked tile or Board.nullTuple.
    /// </summary>
    Tuple<Tuple<int, int>, Tuple<int, int>> input;

    /// <summary>
    /// hasInput means input should be tried; waitingMove awaits a first click; waitingAttack awaits
    /// a destination for attackInput.
    /// </summary>
    private enum State { hasInput, waitingMove, waitingAttack };
    /// <summary>
    /// Objects made by updateImages and destroyed on its next call; tile objects are never added,
    /// so they persist.
    /// </summary>
    private List<GameObject> gameObjects = new List<GameObject>();

    /// <summary>
    /// Legal moves for the head of board.moveOrder; setInput narrows this list in place when a
    /// target is chosen, and Update rebuilds it after every move.
    /// </summary>
    public List<Tuple<Tuple<int, int>, Tuple<int, int>>> moves;
    public Board board;

    // Update is called once per frame
    void Update(){
        if (state == State.hasInput){
            // Only a pair found in moves reaches Board.move here, which resolves any attack before
            // moving, waiting or defending and advancing the move order.
            if (moves.Contains(input)){
                board.move(input.x, input.y);
                moves = board.getMoves();
                updateImages();
                if (board.moveOrder[0].side){
                    input = p1.move();
                }
                else{
                    input = p2.move();
                }
                // Stays hasInput so the new answer is checked on the next frame; an answer not in
                // moves falls to waitingMove below.
                state = State.hasInput;
            }
            else
            {
                Debug.Log(input.x.x);
                Debug.Log(input.x.y);
                Debug.Log(input.y.x);
                Debug.Log(input.y.y);
                // From here only setInput can set hasInput again.
                state = State.waitingMove; updateImages();
            }
        }
        // Checked every frame; once all remaining creatures share a side, the menu scene loads.
        if(Evaluator.evaluateWinLoss(board) != 0){
            SceneManager.LoadScene("Menu");
        }

    }
    private void updateImages()
    {
        foreach (GameObject gameObject in gameObjects){
            Destroy(gameObject);
        }
        gameObjects = new List<GameObject>();

        List<Tuple<int, int>> cCreatures = new List<Tuple<int, int>>();
        foreach (Creature creature in board.creatures){
            string name = creature.name;
            GameObject cImage = flying;
            // Names must match those in createCreatures; any other name, "flying" included, gets
            // the flying prefab.
            if (name.Equals("swordman")) cImage = swordsman;
            else if (name.Equals("horseman")) cImage = horseman;
            else if (name.Equals("pikeman")) cImage = pikeman;
            else if (name.Equals("ranged")) cImage = ranged;
            cImage = Instantiate(cImage, getPos(creature.x, creature.y), transform.rotation);
            gameObjects.Add(cImage);
            if (creature.side)
            {
                cImage.transform.GetChild(0).transform.GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                cImage.transform.GetChild(1).transform.GetComponent<SpriteRenderer>().enabled = true;
            }
            cCreatures.Add(new Tuple<int, int>(creature.x, creature.y));
        }

        List<Tuple<int, int>> cMoves = new List<Tuple<int, int>>();
        foreach (Tuple<Tuple<int, int>, Tuple<int, int>> thisMove in moves){
            Tuple<int, int> coords = thisMove.x;
            // One list for both shades, so a tile keeps whichever shade it got first, and many
            // moves sharing a tile give it one shade.
            if (!cMoves.Contains(coords))
            {
                GameObject movementImage = Instantiate(blackShade, getPos(coords.x, coords.y), transform.rotation);
                gameObjects.Add(movementImage);
                cMoves.Add(coords);
            }
            // After a target is picked, moves holds only pairs aimed at it, so only the
            // destinations are shown.
            if (state != State.waitingAttack) {
                coords = thisMove.y;
                if (coords != Board.nullTuple && !cMoves.Contains(coords))
                {
                    GameObject movementImage = Instantiate(redShade, getPos(coords.x, coords.y), transform.rotation);
                    gameObjects.Add(movementImage);
                    cMoves.Add(coords);
                }
            }
        }
    }

    /*Game logic executes inputs from players through key presses until the game has ended*/
    void Start(){
        // Needed before createImage, whose updateImages call iterates moves before getMoves fills
        // it.
        moves = new List<Tuple<Tuple<int, int>, Tuple<int, int>>>();
        string p1name = ButtonManager.p1;
        string p2name = ButtonManager.p2;
        // A name matching none of the three strings gives an AlfaBeta player.
        if (p1name == "inimene")
        {
            p1 = new Human();
        }
        else if (p1name == "monte carlo")
        {
            p1 = new MonteCarloAI(this, new SimpleMoveEvaluator());
        }
        else if (p1name == "ahne monte carlo")
        {
            p1 = new GreedyMonteCarlo(this, new SimpleMoveEvaluator());
        }
        else
        {
            p1 = new AlfaBeta(this, 1, new SimpleMoveEvaluator());
        }

        if (p2name == "inimene")
        {
            p2 = new Human();
        }
        else if (p2name == "monte carlo")
        {
            p2 = new MonteCarloAI(this, new SimpleMoveEvaluator());
        }
        else if (p2name == "ahne monte carlo")
        {
            p2 = new GreedyMonteCarlo(this, new SimpleMoveEvaluator());
        }
        else
        {
            p2 = new AlfaBeta(this, 1, new SimpleMoveEvaluator());
        }
        // Order matters: getPos needs the tile sizes, createImage needs the board, and the first
        // Update needs moves and input.
        getDimensions();
        createBoard();
        createImage();
        moves = board.getMoves();
        // Player 1 is asked first; with these creatures the head of the move order is player 1's
        // flying unit, since initiative 5 ties are kept in list order.
        input = p1.move();
        state = State.hasInput;
    }

    private void getDimensions(){
        screenHeight = Camera.main.orthographicSize;
        screenWidth = screenHeight * Screen.width / Screen.height;
        // The grass sprite sets the spacing: its width times sqrt(0.75) across and its height
        // times 0.75 down, so rows overlap by a quarter.
        tileWidth = grass.GetComponentInChildren<SpriteRenderer>().bounds.size.x * Mathf.Sqrt(0.75f);
        tileHeight = grass.GetComponentInChildren<SpriteRenderer>().bounds.size.y * 0.75f;
    }

    private void createBoard()
    {
        // Map reads this row by row, width characters per row, casting each character's code to a
        // Map.Tile.
        string map = "000000313000000004400313004400044400313044400004400313004400000000313000000222222221300000000003122222222000000313000000004400313004400004440313004440004400313004400000000313000000";
        int width = 15;
        int height = 12;
        board = new Board(map, createCreatures(), width, height);
    }
    private List<Creature> createCreatures()
    {
        // Argument order is attack, defence, health, speed, initiative, damage, ranged, flying,
        // side, count, x, y, name. The sides differ only in positions and in the speeds of
        // horseman (5 against 6) and swordman (3 against 4).
        List<Creature> creatures = new List<Creature>();
        creatures.Add(new Creature(10, 16, 108, 3, 3, 8, false, false, true, 10, 0, 6, "pikeman"));
        creatures.Add(new Creature(10, 4, 128, 5, 2, 12, false, false, true, 10, 0, 5, "horseman"));
        creatures.Add(new Creature(14, 10, 98, 3, 4, 10, false, false, true, 10, 0, 4, "swordman"));
        creatures.Add(new Creature(10, 10, 100, 8, 5, 10, false, true, true, 10, 1, 1, "flying"));
        creatures.Add(new Creature(8, 4, 90, 4, 1, 12, true, false, true, 10, 1, 8, "ranged"));



        creatures.Add(new Creature(10, 16, 108, 3, 3, 8, false, false, false, 10, 14, 5, "pikeman"));
        creatures.Add(new Creature(10, 4, 128, 6, 2, 12, false, false, false, 10, 14, 6, "horseman"));
        creatures.Add(new Creature(14, 10, 98, 4, 4, 10, false, false, false, 10, 14, 7, "swordman"));
        creatures.Add(new Creature(10, 10, 100, 8, 5, 10, false, true, false, 10, 13, 10, "flying"));
        creatures.Add(new Creature(8, 4, 90, 4, 1, 12, true, false, false, 10, 13, 3, "ranged"));
        return creatures;
    }

    private void createImage(){
        for (int y = 0; y < board.map.height; y++){ for (int x = 0; x < board.map.width; x++)
            {
                Map.Tile tile = board.getTile(x, y);
                GameObject image = grass;
                if (tile == Map.Tile.marsh) image = marsh;
                else if (tile == Map.Tile.water) image = water;
                else if (tile == Map.Tile.pavement) image = pavement;
                else if (tile == Map.Tile.rock) image = rock;
                image = Instantiate(image, getPos(x, y), transform.rotation);
                image.transform.SetParent(transform);
                image.name = x + ":" + y;
                // Each tile is parented to this object, named "x:y" and given this GameLogic and
                // its coordinates.
                image.GetComponent<TileButton>().setup(this, x, y);


            }
        }
        // Column 17 lies past the 15 board columns, so the control sits to the right of row 0.
        GameObject waitImage = Instantiate(waitButton, getPos(17, 0), transform.rotation);
        waitImage.GetComponent<TileButton>().setup(this, -2, -2);
        updateImages();
    }

    private Vector3 getPos(int x, int y)
    {
        Vector3 imagePos = new Vector3();
        // Rows go down from the top edge and columns go right from the left edge, with even rows
        // shifted half a tile as in Map. Example: a 1-unit sprite with orthographicSize 5 puts row
        // 0 at 5 - 0.75 = 4.25.
        imagePos.y = screenHeight - tileHeight * (y + 1);
        imagePos.x = tileWidth * (x + 1) - screenWidth;
        if (y % 2 == 0) imagePos.x += tileWidth / 2;
        return imagePos;
    }

    public void setInput(int x, int y)
    {
        bool hasAttack = false;
        // A click on a creature that some move attacks selects it as the target; any other click
        // becomes a plain move, wait or defend.
        if (state == State.waitingMove){
            foreach (Creature creature in board.creatures){
                if (creature.x == x && creature.y == y){
                    foreach (Tuple<Tuple<int, int>, Tuple<int, int>> move in moves){
                        if (move.y.x == x && move.y.y == y)
                        {
                            hasAttack = true;
                        }
                    }
                    if (hasAttack) break;
                }
            }
            if (hasAttack)
            {
                attackInput = new Tuple<int, int>(x, y);
                // Walks backwards so that RemoveAt does not shift entries not yet checked.
                for (int i = moves.Count - 1; i >= 0; i--){
                    if (!moves[i].y.Equals(attackInput)){
                        moves.RemoveAt(i);
                    }
                }
                // A single remaining pair is taken at once; a ranged shot, for example, has one
                // pair that stays in place.
                if (moves.Count == 1){
                    input = moves[0];
                    state = State.hasInput;
                }
                else{
                    state = State.waitingAttack;
                    updateImages();
                }
            }
            else{
                // Not checked here; Update drops back to waitingMove if this pair is not in moves.
                input = new Tuple<Tuple<int, int>, Tuple<int, int>>(new Tuple<int, int>(x, y), Board.nullTuple);
                state = State.hasInput;
            }
        }
        else if (state == State.waitingAttack){
            input = new Tuple<Tuple<int, int>, Tuple<int, int>>(new Tuple<int, int>(x, y), attackInput);
            // A pair that is not legal leaves the state at waitingAttack, so another click is
            // awaited.
            if (moves.Contains(input)) state = State.hasInput;
        }
    }
}
