/*
 * Runs a scratch-off minigame. PZG_Start calls StartPaint, which builds an Alpha8 mask texture a
 * divNum-th of the sprite's size, fills it with white and hands it to the material as _ClearTex.
 * While canPaint is set, Update brushes wherever the held mouse is over a collider on
 * Drawing_Layers, unless an object in falseDragArr is being dragged. The pen colour is clear, so
 * strokes set mask alpha to 0. On each mouse release JudgeWin compares the cleared share of the
 * sprite's opaque pixels with finishPercent. Once that share is passed, it stops painting, sets
 * _AllClear and ends the minigame.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
[RequireComponent(typeof(Collider2D))]
public class Drawable : PZG_Base {

    /// <summary>
    /// Painting pauses while any of these objects reports isDragging.
    /// </summary>
    public PZG__Componnet_Drag[] falseDragArr;
    public bool canPaint = false;
    //Drawing preferences
    public Brush_Function current_brush;
    /// <summary>
    /// Fraction of sampled opaque pixels that must be cleared before the game counts as won.
    /// </summary>
    public float finishPercent = 0.73f;
    public LayerMask Drawing_Layers;     //Set this to be the layers you want to be able to paint on
    Color Pen_Colour=Color.clear;            //This is the colour the pen will draw with
    /// <summary>
    /// Brush radius in mask pixels, not sprite pixels.
    /// </summary>
    int Pen_Width=30;     
    bool Reset_Canvas_On_Play=true;
    Color Reset_Colour=Color.white;      //This is the colour the canvas will be reset to every time we start the game (or re-enable the script)

    /// <summary>
    /// Divisor between the sprite texture size and the mask size; WorldToPixelCoordinates divides
    /// by it too.
    /// </summary>
    int divNum = 3; //分辨率缩放

    Texture2D drawable_texture;        //The drawable texture -- we draw on this
    /// <summary>
    /// Vector2.zero means "no previous point", so a new stroke begins with a single dab.
    /// </summary>
    Vector2 previous_drag_position;

    Color[] clean_colours_array;       //Array of just the reset colour - repopulated on script enable to allow us to quickly reset canvas
    Color transparent;                 //Colour of 0 alpha - used to erase
    /// <summary>
    /// Working copy of the mask, read back at every brush call. It is null until the first stroke
    /// of each session, which GetPaintPercent reads as 0.
    /// </summary>
    Color32[] cur_colors;              //Current colours on canvas
    bool mouse_was_previously_held_down = false;    //Used to work out if we should stop drawing again
    bool no_drawing_on_current_drag = false;        //Have we started our drag off the image? If so, disable drawing until we let go!
    bool mouse_held_down = false;

    public delegate void Brush_Function(Vector2 world_position); //This sets up the brush delegate function - with this, we can set any function to be our current brush in a more readable fashion

    private Color32[] orig_Colors;
    private Material myMat;
    private Collider2D myCol;

    private ContactFilter2D contactFilter;
    SpriteRenderer sr;
    //Template of a brush stroke - all functions you point to Brush_Function should have this parameter set (they can do what they want in the function, but to be used as brushes they must have this set of parameters

    public void BrushTemplate(Vector2 world_position)
    {
        // Does the same steps as PenBrush; no shown code assigns it to current_brush.
        Vector2 pixel_pos = WorldToPixelCoordinates(world_position);

        cur_colors = drawable_texture.GetPixels32();

        if (previous_drag_position == Vector2.zero)
        {
            MarkPixelsToColour(pixel_pos, Pen_Width, Pen_Colour);
        }
        else
        {
            ColourBetween(previous_drag_position, pixel_pos, Pen_Width, Pen_Colour);
        }

        ApplyMarkedPixelChanges();

        previous_drag_position = pixel_pos;
    }

    public void PenBrush(Vector2 world_point)
    {
        // Every call reads the whole mask, marks a dab or a line from the previous point, then
        // writes and uploads it once.
        Vector2 pixel_pos = WorldToPixelCoordinates(world_point);

        cur_colors = drawable_texture.GetPixels32();


        if (previous_drag_position == Vector2.zero)
        {
            //If this is the first time we've ever dragged on this image, simply colour the pixels at our mouse position
            MarkPixelsToColour(pixel_pos, Pen_Width, Pen_Colour);
        }
        else
        {
            //Colour in a line from where we were on the last update call
            ColourBetween(previous_drag_position, pixel_pos, Pen_Width, Pen_Colour);
        }

        ApplyMarkedPixelChanges();

        previous_drag_position = pixel_pos;
    }

    public void SetPenBrush()
    {
        current_brush = PenBrush;
    }

    private void FixedUpdate()
    {
    }

    void Update()
    {
        if (!canPaint){
            return;
        }
        // Polls the mouse button each frame instead of using pointer events.
        mouse_held_down = Input.GetMouseButton(0);

        if (mouse_held_down)
        {
            bool canDrag = true;
            foreach (var item in falseDragArr)
            {
                if (item.isDragging)
                {
                    canDrag = false;
                    break;
                }
            }
            if (canDrag)
            {
                Vector2 mouse_world_position = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                // OverlapPoint accepts any collider on Drawing_Layers, not only this object's.
                Collider2D hit_collider = Physics2D.OverlapPoint(mouse_world_position, Drawing_Layers.value);

                if (hit_collider != null && hit_collider.transform != null)
                {
                    //The mouse ray hit something
                    current_brush(mouse_world_position);
                }
                else
                {
                    //The mouse ray hit nothing -- the mouse is off the canvas (or this Drawable object doesn't have a collider!)
                    previous_drag_position = Vector2.zero;
                    if (!mouse_was_previously_held_down)
                    {
                        no_drawing_on_current_drag = true;
                    }
                }
            }
        }
        else if (!mouse_held_down)
        {
            // Releasing resets the previous point so the next press starts a fresh stroke.
            previous_drag_position = Vector2.zero;
            no_drawing_on_current_drag = false;
        }

        mouse_was_previously_held_down = mouse_held_down;
        // Runs after the state update on every release. Once a win sets canPaint false, Update
        // returns early, so PZG_End is reached only once.
        if (Input.GetMouseButtonUp(0))
        {
            JudgeWin();
        }
    }
    void JudgeWin()
    {
        // For example, 740 cleared out of 1000 sampled opaque pixels gives 0.74, which is above
        // 0.73 and wins.
        float paintPercent = GetPaintPercent();
        print("percent: " + paintPercent);
        if(paintPercent > finishPercent)
        {
            print("little game win");
            canPaint = false;
            myMat.SetInt("_AllClear", 1);
            PZG_End();
        }
    }
    
    void Finish()
    {
        // Ends the minigame through the PZG_Base on the parent object instead of this one.
        transform.parent.GetComponent<PZG_Base>().PZG_End();
    }

    public void ColourBetween(Vector2 start_point, Vector2 end_point, int width, Color color)
    {
        //Get the distance from start to finish
        float distance = Vector2.Distance(start_point, end_point);

        Vector2 cur_position = start_point;

        //Calculate how many times we should interpolate between start_point and end_point based on the amount of time that has passed since the last update
        float lerp_steps = 1 / distance;

        for (float lerp = 0; lerp <= 1; lerp += lerp_steps)
        {
            cur_position = Vector2.Lerp(start_point, end_point, lerp);
            MarkPixelsToColour(cur_position, width, color);
        }
    }
    public void MarkPixelsToColour(Vector2 center_pixel, int pen_thickness, Color color_of_pen)
    {
        // 替代  具体pen_thickness * pen_thickness个像素点
        //Figure out how many pixels we need to colour in each direction (x and y)
        int center_x = (int)center_pixel.x;
        int center_y = (int)center_pixel.y;

        // Scans the square around the centre and colours only pixels closer than pen_thickness, a
        // disc of about 2827 pixels at radius 30. Columns outside the texture are skipped. Rows
        // outside it are caught by the index checks, since a row below 0 gives a negative index
        // and a row past the top gives an index at or past the array end.
        for (int x = center_x - pen_thickness; x <= center_x + pen_thickness; x++)
        {
            //Check if the X wraps around the image, so we don't draw pixels on the other side of the image
            if (x >= drawable_texture.width || x < 0)
                continue;

            Vector2 pos = new Vector2(center_x, center_y);
            for (int y = center_y - pen_thickness; y <= center_y + pen_thickness; y++)
            {
                int ind = y * (drawable_texture.width) + x;
                
                if (ind > cur_colors.Length || ind < 0 || Vector2.Distance(new Vector2(x, y), pos)/pen_thickness >= 1)
                {
                    continue;
                }
                if (cur_colors.Length > ind)
                {
                    cur_colors[ind] = color_of_pen;
                }
            }
        }
    }

    public void ApplyMarkedPixelChanges()
    {
        // Writes the whole array back, and Apply uploads it to the GPU.
        drawable_texture.SetPixels32(cur_colors);

        drawable_texture.Apply();
    }

    /// <summary>
    /// Paints a filled square straight onto the texture with one SetPixel per pixel, without using
    /// cur_colors.
    /// </summary>
    public void ColourPixels(Vector2 center_pixel, int pen_thickness, Color color_of_pen)
    {
        int center_x = (int)center_pixel.x;
        int center_y = (int)center_pixel.y;
        for (int x = center_x - pen_thickness; x <= center_x + pen_thickness; x++)
        {
            for (int y = center_y - pen_thickness; y <= center_y + pen_thickness; y++)
            {
                drawable_texture.SetPixel(x, y, color_of_pen);
            }
        }
        drawable_texture.Apply();
    }
    /// <summary>
    /// Scales local position by pixels per unit and shifts by half the sprite size, so the local
    /// origin maps to the sprite's middle pixel. The result is rounded and then divided by divNum.
    /// For a 300 px, 3-unit sprite, local (0.5, -1) becomes (200, 50) and then (66.67, 16.67) in
    /// the mask.
    /// </summary>
    public Vector2 WorldToPixelCoordinates(Vector2 world_position)
    {
        Sprite sprite = sr.sprite;
        // Change coordinates to local coordinates of this image
        Vector3 local_pos = transform.InverseTransformPoint(world_position);

        float pixelWidth = sprite.rect.width;
        float pixelHeight = sprite.rect.height;
        float unitsToPixels =  pixelWidth / sprite.bounds.size.x;

        float centered_x = local_pos.x * unitsToPixels + pixelWidth / 2;
        float centered_y = local_pos.y * unitsToPixels + pixelHeight / 2;

        Vector2 pixel_pos = new Vector2(Mathf.RoundToInt(centered_x), Mathf.RoundToInt(centered_y));
        return pixel_pos / divNum;
    }

    public void ResetCanvas()
    {
        // White fills the mask at full alpha, so nothing is cleared.
        drawable_texture.SetPixels(clean_colours_array);
        drawable_texture.Apply();
    }

    public override void PZG_Start()
    {
        base.PZG_Start();
        myCol = GetComponent<Collider2D>();
        contactFilter.useTriggers = true;
        // Each call rebuilds the mask from scratch.
        StartPaint();
    }

    public void StartPaint()
    {
        current_brush = PenBrush;

        sr = GetComponent<SpriteRenderer>();

        // Reading .material gives this renderer its own material instance, so _ClearTex and
        // _AllClear affect only this sprite.
        myMat = sr.material;
        // GetPixels32 needs the sprite texture to be readable.
        orig_Colors = sr.sprite.texture.GetPixels32();

        // Integer division sets the size, so a 1000×800 texture gives a 333×266 mask. The mask of
        // an earlier session is released first, and its strokes are forgotten.
        if (drawable_texture != null)
        {
            Destroy(drawable_texture);
        }
        cur_colors = null;
        drawable_texture = new Texture2D((sr.sprite.texture.width/divNum), (sr.sprite.texture.height/divNum), TextureFormat.Alpha8, false);
        myMat.SetTexture("_ClearTex", drawable_texture);

        //This is just a straight fill of our 'clean' colour - a quick way to repopulate our array of it, and reset our drawable texture to be clean
        clean_colours_array = new Color[drawable_texture.width * drawable_texture.height];
        for (int x = 0; x < clean_colours_array.Length; x++)
        {
            clean_colours_array[x] = Reset_Colour;
        }
        ResetCanvas();
        canPaint = true;
    }

    public void StopPaint()
    {
        canPaint = false;
    }

    public float GetPaintPercent()
    {
        if(cur_colors == null)
        {
            return 0;
        }

        int total = 0;
        int clear = 0;

        // Mask pixel (x, y) is matched to original pixel (x*divNum, y*divNum). A 300×300 sprite has
        // a 100×100 mask, so mask index 105, pixel (5, 1), reads original index 915, pixel (15, 3).
        int maskWidth = drawable_texture.width;
        int origWidth = sr.sprite.texture.width;
        // Samples every fifth mask pixel. A sample counts only if its original pixel has alpha of
        // 128 or more, and it counts as cleared if its mask alpha is 10 or less.
        for (int i = 0; i < cur_colors.Length; i += 5)
        { 
            if(orig_Colors[(i / maskWidth) * divNum * origWidth + (i % maskWidth) * divNum].a >= 128)
            {
                total += 1;
                if(cur_colors[i].a <= 10)
                {
                    clear += 1;
                }
            }
        }

        // With no opaque samples, 0/0 gives NaN, which never exceeds finishPercent, so no win is
        // declared.
        return (float)(clear)/total;
    }
}
