/*
 * Static helpers for NGUI-based UI. They build a 2D UI root with its own orthographic camera, snap
 * bounds and vectors to whole or even units, and parse hex colour strings. They also instantiate
 * prefabs under a parent, size box colliders to cover a widget plus a neighbour, fit labels and
 * set up tweens, greying and particle render queues. The class holds no state of its own; every
 * method works only on the objects passed in, and AddPrefabTo and the UICtrlBase overload go
 * through ResetTransform, which SetParent also uses. Create2DUIRoot changes the culling masks of
 * cameras that already exist, so cameras created after it are not adjusted.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;

namespace E
{
    /// <summary>
    /// Gui tools.
    /// </summary>
    public class GUITools
    {

        /// <summary>
        /// 创建UIRoot摄像机
        /// </summary>
        public static UIRoot Create2DUIRoot(SceneLayer layer)
        {

            //不同世界种类创建相应的UIRoot
            GameObject UIPrefab = null;

            // The root is a plain new scene object rather than an instantiated asset; the camera
            // added below becomes its child and moves with it.
            UIPrefab = new GameObject("UI Root (2D)");

            UIPrefab.transform.position = UIConstDefine.UIPosition;


            //添加UIRoot组件
            UIRoot root = UIPrefab.AddComponent<UIRoot>();

            // With both fit flags set, Constrained scaling fits the content to whichever screen
            // axis is more limiting.
            root.scalingStyle = UIRoot.Scaling.Constrained;//此处可修改适配缩放规则
            root.fitHeight = true;//设置假设匹配高宽，1280*720时会以高为准适配
            root.fitWidth = true;


            // The SceneLayer value is used directly as a Unity layer index, so it must lie in
            // 0..31.
            UIPrefab.layer = (int)layer;

            // Bitmask holding only this layer's bit; for example, layer 5 gives 1 << 5 = 32.
            int newChildLayer = 1 << (int)layer;
            //检测最高的Camer的Depth
            float maxDepth = -1;
            // One pass over every existing camera does two jobs: it finds the highest depth and
            // strips this layer from the others. maxDepth starts at -1, so with no cameras the new
            // camera gets depth 0.
            List<Camera> cameraList = NGUITools.FindAll<Camera>();
            for (int i = 0, imax = cameraList.Count; i < imax; i++)
            {
                Camera cam = cameraList[i];
                maxDepth = Mathf.Max(maxDepth, cam.depth);

                //如果其它相机渲染不是这个层，给它去掉
                if ((int)layer != 0 && cam.cullingMask != newChildLayer)
                {
                    // Clears only this layer's bit, so a mask of 44 with bit 32 becomes 12.
                    // Cameras whose mask is exactly this layer, and every camera when layer is 0,
                    // are left alone.
                    cam.cullingMask = cam.cullingMask & ~newChildLayer;
                }
            }


            // The camera is created after the loop, so its own culling mask is not touched by the
            // stripping above.
            Camera newCamera = NGUITools.AddChild<Camera>(UIPrefab);
            // One above the highest existing depth, so it draws after every other camera; existing
            // depths 0 and 3 give 4.
            newCamera.depth = maxDepth + 1;

            // The camera clears its colour buffer to a solid colour before drawing instead of
            // keeping what earlier cameras drew.
            newCamera.clearFlags = CameraClearFlags.SolidColor;

            newCamera.backgroundColor = Color.white;

            //设置为nguiLayer，否则照射不到UI按钮
            newCamera.cullingMask = newChildLayer;

            // Size 1 makes the view 2 world units tall, the span into which UIRoot scales its
            // content. The -2..2 clip range keeps widgets slightly in front of or behind the
            // camera plane visible.
            newCamera.orthographicSize = 1f;
            newCamera.orthographic = true;
            newCamera.nearClipPlane = -2f;
            newCamera.farClipPlane = 2f;
            // UICamera lets this camera deliver NGUI input events to colliders on the layers it
            // renders.
            UICamera uiCamera = newCamera.gameObject.AddComponent<UICamera>();

            uiCamera.tooltipDelay = 0.5f;               //tooltip显示延时
            uiCamera.allowMultiTouch = false;           //不允许多点触控 

            // Callers reach the new camera through the root's child object.
            return root;
        }

        //像素像素修正
        public static Bounds MakePixelPerfect(Bounds bound, bool forceEven = false)
        {
            // The centre is rounded and the size is forced even, so both half-sizes are whole. For
            // example, centre 10.4 and size 7.2 become centre 10 and size 8, with edges at 6 and
            // 14.
            if (forceEven)
            {
                bound.center = MakePixelPerfect(bound.center);
                bound.size = MakePixelPerfect(bound.size, true);
            }
            else
            {
                // Each corner is rounded on its own; min 0.4 and max 5.6 become 0 and 6.
                bound.max = MakePixelPerfect(bound.max);
                bound.min = MakePixelPerfect(bound.min);

            }

            return bound;
        }

        /// <summary>
        /// Round the specified vector's values to integers.
        /// </summary>
        public static Vector3 MakePixelPerfect(Vector3 v, bool forceEven = false)
        {
            if (forceEven)
            {
                // CeilToInt rounds up, then integer division by 2 and multiplying by 2 drops to an
                // even value. So 5.1 goes to 6 then 6, and 4.1 goes to 5 then 4. C# division
                // truncates toward zero, so -3.5 goes to -3 then -2.
                v.x = Mathf.CeilToInt(v.x) / 2 * 2;
                v.y = Mathf.CeilToInt(v.y) / 2 * 2;
                v.z = Mathf.CeilToInt(v.z) / 2 * 2;

            }
            else
            {
                // Mathf.Round sends exact halves to the even neighbour, so 2.5 becomes 2 and 3.5
                // becomes 4.
                v.x = Mathf.Round(v.x);
                v.y = Mathf.Round(v.y);
                v.z = Mathf.Round(v.z);
            }
            return v;
        }


        /// <summary>
        /// Same rules as the Vector3 overload, applied to two components only.
        /// </summary>
        public static Vector2 MakeVector2PixelPerfect(Vector2 v, bool forceEven = false)
        {

            if (forceEven)
            {
                v.x = Mathf.CeilToInt(v.x) / 2 * 2;
                v.y = Mathf.CeilToInt(v.y) / 2 * 2;
            }
            else
            {
                v.x = Mathf.Round(v.x);
                v.y = Mathf.Round(v.y);
            }

            return v;
        }


        /// <summary>
        /// GUI给出的Width是相对于Screen.width的,相对于1280*720的  像素宽度
        /// </summary>
        /// <returns>The UI pixel width relative to screen.</returns>
        public static int GetUIPixelWidthRelativeToScreen()
        {
            // Depends on GUIManager.Instance and its CachedUIRoot being available when called.
            return GUIManager.Instance.CachedUIRoot.GetRealUIScreenWidth();
        }

        /// <summary>
        /// GUI给出的Height是相对于Screen.width的,相对于1280*720的  像素高度
        /// </summary>
        /// <returns>The UI pixel height relative to screen.</returns>
        public static int GetUIPixelHeightRelativeToScreen()
        {
            return GUIManager.Instance.CachedUIRoot.GetRealUIScrenHeight();
        }

        /// <summary>
        /// Reads two hex digits per channel from an "RRGGBB" or "RRGGBBAA" string; for example,
        /// "FF8000" gives 255, 128, 0. Fewer than six characters makes Substring throw. Any length
        /// other than 8 ignores everything after the sixth character.
        /// </summary>
        public static Color GetColor(string contex)
        {
            int red =
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(0, 1))) * 16 +
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(1, 1)));

            int green =
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(2, 1))) * 16 +
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(3, 1)));

            int blue =
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(4, 1))) * 16 +
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(5, 1)));

            // Opaque unless exactly eight characters are given.
            int alpha = 255;

            if (contex.Length == 8)
            {
                alpha =
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(6, 1))) * 16 +
                NGUIMath.HexToDecimal(System.Convert.ToChar(contex.Substring(7, 1)));
            }

            // Channels are built in 0..255 and dividing the whole Color by 255 maps them to
            // Unity's 0..1 range; 128 becomes about 0.502.
            Color color = new Color(red, green, blue, alpha) / 255;
            return color;
        }


        /// <summary>
        /// Both failure cases log and return null. parent itself is not checked, so a null parent
        /// throws when its transform is read.
        /// </summary>
        public static GameObject AddPrefabTo(GameObject parent, Object prefab)
        {
            if (prefab == null)
            {
                TKLog.LogError("GUITools.AddPrefabTo called but the prefab is null!");
                return null;
            }


            // The cast yields null when the instantiated object is not a GameObject, for example a
            // component or another asset type.
            GameObject child = Object.Instantiate(prefab) as GameObject;


            if (child == null)
            {
                TKLog.LogError("Parameter prefab can't instance to a GameObject.");
                return null;
            }

            // A fresh instance has no parent, so SetParent always applies here and resets local
            // position, rotation and scale.
            SetParent(child.transform, parent.transform);

            return child;
        }

        /// <summary>
        /// Generic form of the method above; it returns a component of type T from the new instance
        /// instead of the instance itself.
        /// </summary>
        public static T AddPrefabTo<T>(GameObject parent, Object prefab) where T : MonoBehaviour
        {
            if (prefab == null)
            {
                TKLog.LogError("GUITools.AddPrefabTo called but the prefab is null!");
                return null as T;
            }

            GameObject child = Object.Instantiate(prefab) as GameObject;

            if (child == null)
            {
                TKLog.LogError("Parameter prefab can't instance to a GameObject.");
                return null as T;
            }

            SetParent(child.transform, parent.transform);

            // Searches only the instance's root object, so T on a child is not found; null is
            // returned while the instance stays parented.
            T go = child.GetComponent<T>();

            return go;
        }


        /// <summary>
        /// 水平镜像反转
        /// </summary>
        /// <param name="sprite"></param>
        public static void HorizontalFlipSprite(UISprite sprite)
        {
            // localEulerAngles reports 0..360, so an already flipped sprite reads 180 and returns
            // here. This stops a second call from shifting it again.
            if (Mathf.Abs(sprite.cachedTransform.localEulerAngles.y) > 1f)
            {
                return;
            }

            // Rotating 180 degrees about Y mirrors the sprite around its pivot. For a left-pivoted
            // sprite spanning x..x+width, the shift makes it cover the same span after mirroring;
            // with width 64 it stays on 0..64.
            sprite.cachedTransform.localPosition += new Vector3(sprite.width, 0, 0);
            sprite.cachedTransform.localEulerAngles = new Vector3(0, 180, 0);
        }

        /// <summary>
        /// 调整容器的碰撞器大小
        /// </summary>
        /// <param name="checkBox"></param>
        /// <param name="label"></param>
        /// <param name="fitLabel"></param>
        public static void ReCalculateCheckBoxCollider(EasyCheckBox checkBox, UILabel label, bool fitLabel = false)
        {
            // Resizes the checkbox's BoxCollider to cover both its own widgets and the label, so
            // clicks on the text also hit it. Any null input or missing collider logs and leaves
            // everything unchanged.
            if (checkBox == null)
            {
                TKLog.LogError("ReCalculateCheckBoxCollider called ,but checkBox is null!");
                return;
            }

            if (label == null)
            {
                TKLog.LogError("ReCalculateCheckBoxCollider called ,but label is null!");
                return;
            }

            BoxCollider colliderBox = checkBox.GetComponent<BoxCollider>();

            if (colliderBox == null)
            {
                TKLog.LogError("ReCalculateCheckBoxCollider called ,but checkBox has no BoxCollider on it!");
                return;
            }

            //获取复选框的Bound
            Bounds checkBounds = NGUIMath.CalculateRelativeWidgetBounds(checkBox.CachedTransform, checkBox.CachedTransform);
            // Bounds are computed in the checkbox's own space; adding localPosition moves them
            // into the parent space shared with the label. This lines up only when both share a
            // parent and have unit scale and no rotation.
            checkBounds.center += checkBox.CachedTransform.localPosition;



            // The label first tries its natural width. If that exceeds the old width, it wraps at
            // the old width and grows taller; a 200-wide label needing 320 wraps at 200. The label
            // never ends up wider than before.
            if (fitLabel)
            {
                int width = label.width;
                label.overflowMethod = UILabel.Overflow.ResizeFreely;
                if (label.width > width)
                {
                    label.overflowMethod = UILabel.Overflow.ResizeHeight;
                    label.width = width;
                }
            }


            //获取Label的Bound
            Bounds labelBounds = NGUIMath.CalculateRelativeWidgetBounds(label.cachedTransform, label.cachedTransform);
            // Same conversion into parent space for the label's bounds.
            labelBounds.center += label.cachedTransform.localPosition;



            //合并Bound
            checkBounds.Encapsulate(labelBounds);
            // Back into checkbox space, where the collider lives; checkbox x = 100 and merged
            // centre 160 give a collider centre of 60.
            checkBounds.center -= checkBox.CachedTransform.localPosition;


            //设置复选框父对象BoxCollider的大小  
            Vector3 checkBoundCenter = colliderBox.center;
            // Only x and y are taken from the merged bounds; the collider's existing z centre is
            // kept.
            checkBoundCenter.x = checkBounds.center.x;
            checkBoundCenter.y = checkBounds.center.y;
            colliderBox.center = checkBoundCenter;

            checkBoundCenter = checkBounds.size;
            // The collider depth is set to zero, leaving a flat box.
            checkBoundCenter.z = 0;
            colliderBox.size = checkBoundCenter;

            // Reached only after the collider was updated; the early returns leave ColliderInit as
            // it was.
            checkBox.ColliderInit = true;
        }


        /// <summary>
        /// 重置go的碰撞盒大小  如果another另一个UI的包围盒比原来的大 
        /// </summary>
        /// <param name="go"></param>
        /// <param name="another"></param>
        public static void ReCalculateUICollider(GameObject go, GameObject another)
        {

            // Same merge as the checkbox version without touching any label. The collider is
            // replaced by the merged box, so it can end smaller than its previous size.
            if (go == null || another == null)
            {
                TKLog.LogError("ReCalculateUICollider called ,but go == null || another　== null!");
                return;
            }

            BoxCollider colliderBox = go.GetComponent<BoxCollider>();

            if (colliderBox == null)
            {
                TKLog.LogError("ReCalculateUICollider called ,but go has no BoxCollider on it!");
                return;
            }

            Transform targetTr = go.transform;
            Transform otherTr = another.transform;

            //获取复选框的Bound
            Bounds checkBounds = NGUIMath.CalculateRelativeWidgetBounds(targetTr, targetTr);
            // Converts go's widget bounds into parent space; this assumes go and another share a
            // parent.
            checkBounds.center += targetTr.localPosition;

            //获取Label的Bound
            Bounds labelBounds = NGUIMath.CalculateRelativeWidgetBounds(otherTr, otherTr);
            labelBounds.center += otherTr.transform.localPosition;

            //合并Bound
            checkBounds.Encapsulate(labelBounds);
            // Back into go's local space to match its collider.
            checkBounds.center -= go.transform.localPosition;

            //设置复选框父对象BoxCollider的大小 
            Vector3 checkBoundCenter = colliderBox.center;
            checkBoundCenter.x = checkBounds.center.x;
            checkBoundCenter.y = checkBounds.center.y;
            colliderBox.center = checkBoundCenter;

            checkBoundCenter = checkBounds.size;
            checkBoundCenter.z = 0;
            colliderBox.size = checkBoundCenter;
        }

        /// <summary>
        /// 发光特效
        /// </summary>
        /// <param name="glowColor">Glow color.</param>
        /// <param name="glowPower">Glow power.</param>
        /// <param name="blitTime">Blit time.</param>
        public static void Glow(UIWidget widget, Color glowColor, float glowPower, int blitTime)
        {
            // A temporary object hosts the UIGlowMaker; Glow is called on it before destruction is
            // scheduled.
            GameObject glow = new GameObject("tempGlowObj");
            UIGlowMaker glowMaker = glow.AddComponent<UIGlowMaker>();
            glowMaker.GlowColor = glowColor;
            glowMaker.GlowPower = glowPower;
            glowMaker.BlitTime = blitTime;
            glowMaker.Glow(widget);
            //添加Destroy删除特效
            Object.Destroy(glow, Time.deltaTime * 2);
        }

        /// <summary>
        /// 使UI Texture 置灰 变暗
        /// </summary>
        /// <param name="ui"></param>
        /// <param name="greyOrNormal"></param>
        public static void MakeUITextureGrey(UITexture ui, bool greyOrNormal)
        {
            // A null texture is ignored without logging.
            if (ui == null)
            {
                return;
            }


            // Shader.Find returns null for shaders not in the build; in that case the current
            // shader is kept.
            if (greyOrNormal)
            {
                //设置Shader
                Shader greyShader = Shader.Find("Unlit/Ngui Grey Colored");
                if (greyShader != null)
                {
                    ui.shader = greyShader;
                }
            }
            else
            {
                Shader normalShader = Shader.Find("Unlit/Transparent Colored");
                if (normalShader != null)
                {
                    ui.shader = normalShader;
                }
            }


        }

        /// <summary>
        /// 设置Icon置灰/使用原色  特定型材用
        /// </summary>
        /// <param name="ui">Icon.</param>
        /// <param name="dark">If set to <c>true</c> dark.</param>
        public static void DarkenUITexture(UITexture ui, bool dark)
        {
            // The colour multiplies the texture. Grey (0.5) halves brightness, and white restores
            // it but also overwrites any other tint set earlier.
            if (ui == null)
            {
                return;
            }

            if (dark)
            {
                ui.color = Color.grey;
            }
            else
            {
                ui.color = Color.white;
            }
        }


        /// <summary>
        /// 按钮悬停鼠标变大
        /// </summary>
        /// <param name="button">Button.</param>
        /// <param name="hoverScale">Hover scale.</param>
        public static void AddButtonScale(GameObject button, Vector3 hoverScale, Vector3 pressScale)
        {
            // An existing UIButtonScale is reused, so repeated calls update it rather than adding
            // more components.
            UIButtonScale scale = button.GetComponent<UIButtonScale>();

            if (scale == null)
            {
                scale = button.AddComponent<UIButtonScale>();
            }
            scale.hover = hoverScale;
            scale.pressed = pressScale;
        }


        public static void AddTweenPos(GameObject target, Vector3 src, Vector3 des, float duration, float startDelay = 0)
        {
            // The start position is applied immediately. from is also set explicitly, since Begin
            // starts from wherever the object currently is.
            target.transform.localPosition = src;
            TweenPosition pos = TweenPosition.Begin(target, duration, des);
            pos.from = src;
            pos.delay = startDelay;
            pos.animationCurve = UIConstDefine.defaultAnimationCurve;
        }

        public static void AddTweenScale(GameObject target, Vector3 src, Vector3 des, float duration, float startDelay = 0)
        {
            // Same pattern as AddTweenPos, for local scale.
            target.transform.localScale = src;
            TweenScale scale = TweenScale.Begin(target, duration, des);
            scale.from = src;
            scale.delay = startDelay;
            scale.animationCurve = UIConstDefine.defaultAnimationCurve;
        }


        public static void AddFiledTweenShow(UISprite spri, UIBasicSprite.FillDirection fillDicrction, float duration, float src, float to)
        {
            // from is overwritten after Begin, so the tween runs from src to to.
            UIFiledTweenShow showTween = UIFiledTweenShow.Begin(spri, fillDicrction, duration, to);
            showTween.from = src;
        }

        /// <summary>
        /// Sets every renderer under the object to an absolute queue; 5000 is Unity's highest
        /// render queue. sharedMaterial changes every object using that material, while material
        /// gives each renderer its own copy.
        /// </summary>
        public static void SetParticleRenderQueue(GameObject particle, int renderQueue = 5000, bool isSharedMaterial = true, bool includeInactive = true)
        {
            if (particle != null)
            {
                Renderer[] renders = particle.GetComponentsInChildren<Renderer>(includeInactive);
                if (renders != null)
                {
                    for (int i = 0, imax = renders.Length; i < imax; i++)
                    {
                        Renderer render = renders[i];
                        if (isSharedMaterial)
                        {
                            if (render != null && render.sharedMaterial != null)
                            {
                                render.sharedMaterial.renderQueue = renderQueue;
                            }
                        }
                        else
                        {
                            if (render != null && render.material != null)
                            {
                                render.material.renderQueue = renderQueue;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds to the current queue, so repeated calls accumulate; 3000 with offset 10 applied
        /// twice gives 3020.
        /// </summary>
        public static void SetParticleRenderQueueOffset(GameObject particle, int renderQueueOffset = 0, bool isSharedMaterial = true, bool includeInactive = true)
        {
            if (particle != null)
            {
                Renderer[] renders = particle.GetComponentsInChildren<Renderer>(includeInactive);
                if (renders != null)
                {
                    for (int i = 0, imax = renders.Length; i < imax; i++)
                    {
                        Renderer render = renders[i];
                        if (isSharedMaterial)
                        {
                            if (render != null && render.sharedMaterial != null)
                            {
                                render.sharedMaterial.renderQueue += renderQueueOffset;
                            }
                        }
                        else
                        {
                            if (render != null && render.material != null)
                            {
                                render.material.renderQueue += renderQueueOffset;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 使Label的pivot 变舒服起来
        /// </summary>
        /// <param name="label"></param>
        public static void MakeLabelComfortable(UILabel label)
        {
            if (label == null)
            {
                TKLog.LogError("GUITools.MakeLabelComfortable  called but label == null || width <= 0");
                return;
            }

            //锚点处理
            UIWidget.Pivot fitPivot;

            // Collapses the nine pivots to the centred one of their row: top row to Top, middle
            // row to Center, bottom row to Bottom.
            if (label.pivot == UIWidget.Pivot.Top || label.pivot == UIWidget.Pivot.TopLeft || label.pivot == UIWidget.Pivot.TopRight)
            {
                fitPivot = UIWidget.Pivot.Top;
            }
            else if (label.pivot == UIWidget.Pivot.Center || label.pivot == UIWidget.Pivot.Left || label.pivot == UIWidget.Pivot.Right)
            {
                fitPivot = UIWidget.Pivot.Center;
            }
            else
            {
                fitPivot = UIWidget.Pivot.Bottom;
            }

            // Width is saved before free resizing changes it, to serve as the wrap limit.
            int width = label.width;
            label.pivot = fitPivot;
            label.overflowMethod = UILabel.Overflow.ResizeFreely;


            // Text wider than the saved width wraps at that width. Subtracting one from the pivot
            // moves to the left pivot of the same row in NGUI's order; Center (4) becomes Left (3)
            // and Top becomes TopLeft.
            if (label.printedSize.x > width)
            {
                label.overflowMethod = UILabel.Overflow.ResizeHeight;
                label.width = width;
                label.pivot = (UIWidget.Pivot)(fitPivot - 1);
            }
        }

        /// <summary>
        /// Width 20 or less is ignored, since the 20-unit margin below would leave no room.
        /// </summary>
        public static void MakeLabelShowPerfect(int lineWidth, UILabel label, string value)
        {
            if (label == null || lineWidth <= 20)
            {
                return;
            }

            label.overflowMethod = UILabel.Overflow.ResizeFreely;
            // The text is measured at its natural width under free resizing before choosing a
            // layout.
            label.text = value;

            // Short text gets a fixed width of lineWidth with a centred pivot. Text within 20 of
            // lineWidth or longer wraps left-aligned. With lineWidth 300, a 250-wide text is
            // centred and a 290-wide one wraps.
            if (label.width < lineWidth - 20)
            {

                label.overflowMethod = UILabel.Overflow.ResizeHeight;
                label.width = lineWidth;
                UIWidget.Pivot fitPivot;
                if (label.pivot == UIWidget.Pivot.Top || label.pivot == UIWidget.Pivot.TopLeft || label.pivot == UIWidget.Pivot.TopRight)
                {
                    fitPivot = UIWidget.Pivot.Top;
                }
                else if (label.pivot == UIWidget.Pivot.Center || label.pivot == UIWidget.Pivot.Left || label.pivot == UIWidget.Pivot.Right)
                {
                    fitPivot = UIWidget.Pivot.Center;
                }
                else
                {
                    fitPivot = UIWidget.Pivot.Bottom;
                }

                label.pivot = fitPivot;
            }
            else
            {
                label.overflowMethod = UILabel.Overflow.ResizeHeight;
                label.width = lineWidth;
                label.pivot = UIWidget.Pivot.Left;
                // Prefixes four spaces to indent the first line. value is always reassigned first,
                // so repeated calls do not stack spaces.
                label.text = "    " + label.text;
            }
        }


        /// <summary>
        /// 重置Trans的位置 大小 旋转
        /// </summary>
        /// <param name="trans"></param>
        public static void ResetTransform(Transform trans)
        {
            if (trans == null)
            {
                return;
            }
            // Identity local transform: zero position, no rotation, unit scale.
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
        }

        /// <summary>
        /// 设置Trans的父物体
        /// </summary>
        public static void SetParent(Transform trans, Transform parent)
        {
            // Nothing changes when trans already has this parent, so its local transform is kept.
            // Otherwise reparenting is followed by a full reset.
            if (trans != null && parent != null && trans.parent != parent)
            {
                trans.parent = parent;
                ResetTransform(trans);
            }
        }

        /// <summary>
        /// 设置UI组件的父物体  
        ///  
        /// </summary>
        public static void SetParent(UICtrlBase view, Transform parent)
        {
            if (view != null && view.UITrans != null && parent != null)
            {
                if (view.UITrans.parent != parent)
                {
                    view.UITrans.parent = parent;
                    ResetTransform(view.UITrans);
                    // Called after the reset so the view can reapply its own position on top of
                    // the identity transform.
                    view.UpdatePostion();
                }
            }
        }


        /// <summary>
        /// 设置go的层  包括其子对象都设置 
        /// </summary>
        /// <param name="go"></param>
        /// <param name="sceneLayer"></param>
        public static void SetLayerIncludeChild(Transform go, SceneLayer sceneLayer, bool includeInactive = false)
        {
            if (go == null)
            {
                TKLog.Log("go is null!~!");
                return;
            }

            // The result includes go itself; inactive children are skipped unless includeInactive
            // is true.
            Transform[] childs = go.GetComponentsInChildren<Transform>(includeInactive);

            for (int i = 0, imax = childs.Length; i < imax; ++i)
            {
                Transform child = childs[i];
                child.gameObject.layer = (int)sceneLayer;
            }

        }

        /// <summary>
        /// Adds a TweenAlpha only if none exists, then configures a single ease-in fade from 0.5 to
        /// 1 over ss seconds. An existing component is reconfigured but not re-enabled or reset
        /// here.
        /// </summary>
        public static TweenAlpha TweenAlpha(GameObject go, float ss)
        {
            if (go.GetComponent<TweenAlpha>() == null)
            {
                go.AddComponent<TweenAlpha>();
            }
            TweenAlpha t = go.GetComponent<TweenAlpha>();
            t.method = UITweener.Method.EaseIn;
            t.style = UITweener.Style.Once;
            t.duration = ss;
            t.from = 0.5f;
            t.to = 1f;
            return t;
        }
    }
}
