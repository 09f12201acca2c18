// Stand-in host helper (not part of Unity): sends pointer, drag, move and submit events through the handler interfaces as Unity's input module would, for hosts and tests.
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public static class PointerHost
    {
        static PointerHost() { Engine.OnReset += () => PointerOverGameObject = false; }

        /// <summary>What EventSystem.IsPointerOverGameObject() answers (false until the host sets it; cleared by Engine.Reset).</summary>
        public static bool PointerOverGameObject { get; set; }

        static PointerEventData NewData(PointerEventData.InputButton button)
        {
            return new PointerEventData(EventSystem.current) { button = button, position = Input.mousePosition };
        }

        // Pointer down on target: drops a selection the target does not handle, then the pressed object (a Selectable selects itself).
        static void Press(GameObject target, PointerEventData data)
        {
            var es = EventSystem.current;
            if (es != null && ExecuteEvents.GetEventHandler<ISelectHandler>(target) != es.currentSelectedGameObject)
                es.SetSelectedGameObject(null, data);
            data.pointerPress = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler)
                ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            data.eligibleForClick = true;
        }

        /// <summary>A click (press and release) on target: OnPointerDown, then OnPointerClick on the first object from target up that handles it, as uGUI 1.0's input module does even where a parent took the press (a Button invokes onClick, a Toggle flips). Nothing reaches a target under a canvas whose position lies outside the screen rect around that canvas.</summary>
        public static PointerEventData Click(GameObject target, PointerEventData.InputButton button = PointerEventData.InputButton.Left)
        {
            var data = NewData(button);
            if (!OnScreen(target)) return data;
            Press(target, data);
            var clickGo = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
            if (clickGo != null) ExecuteEvents.Execute(clickGo, data, ExecuteEvents.pointerClickHandler);
            return data;
        }

        /// <summary>Whether target lies on screen: its position inside the screen rect around its canvas (any position without a canvas).</summary>
        public static bool OnScreen(GameObject target)
        {
            var canvas = target.GetComponentInParent<Canvas>();
            Vector3 d = canvas == null ? Vector3.zero : target.transform.position - canvas.transform.position;
            return Mathf.Abs(d.x) <= Screen.width / 2f && Mathf.Abs(d.y) <= Screen.height / 2f;
        }

        /// <summary>The pointer enters target: OnPointerEnter on target and each of its parents.</summary>
        public static PointerEventData Enter(GameObject target)
        {
            var data = NewData(PointerEventData.InputButton.Left);
            data.pointerEnter = target;
            for (Transform t = target.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerEnterHandler);
            return data;
        }

        /// <summary>The pointer leaves target: OnPointerExit on target and each of its parents.</summary>
        public static PointerEventData Exit(GameObject target)
        {
            var data = NewData(PointerEventData.InputButton.Left);
            for (Transform t = target.transform; t != null; t = t.parent) ExecuteEvents.Execute(t.gameObject, data, ExecuteEvents.pointerExitHandler);
            return data;
        }

        /// <summary>Drags item onto dropTarget: press, OnBeginDrag and one OnDrag on the item's drag handler, OnDrop on the first object from dropTarget up that handles it, then OnEndDrag. No click follows.</summary>
        public static PointerEventData Drag(GameObject item, GameObject dropTarget)
        {
            var data = NewData(PointerEventData.InputButton.Left);
            Press(item, data);
            data.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(item);
            if (data.pointerDrag == null) return data;
            data.eligibleForClick = false;
            data.dragging = true;
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.beginDragHandler);
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.dragHandler);
            data.pointerEnter = dropTarget;
            if (dropTarget != null) ExecuteEvents.ExecuteHierarchy(dropTarget, data, ExecuteEvents.dropHandler);
            ExecuteEvents.Execute(data.pointerDrag, data, ExecuteEvents.endDragHandler);
            data.dragging = false;
            return data;
        }

        /// <summary>A navigation move (arrow key / stick) from the current selection, by its Selectable's navigation. True when the selection moved.</summary>
        public static bool Move(MoveDirection direction)
        {
            var es = EventSystem.current;
            var go = es == null ? null : es.currentSelectedGameObject;
            var sel = go == null ? null : go.GetComponent<Selectable>();
            if (sel == null || !sel.IsActive()) return false;
            Selectable next = direction == MoveDirection.Left ? sel.FindSelectableOnLeft()
                : direction == MoveDirection.Right ? sel.FindSelectableOnRight()
                : direction == MoveDirection.Up ? sel.FindSelectableOnUp()
                : direction == MoveDirection.Down ? sel.FindSelectableOnDown() : null;
            if (next == null || !next.IsActive()) return false;
            es.SetSelectedGameObject(next.gameObject, new BaseEventData(es));
            return true;
        }

        /// <summary>A submit press (Enter / pad A): OnSubmit on the current selection (a Button invokes onClick). True when handled.</summary>
        public static bool Submit()
        {
            var es = EventSystem.current;
            return es != null && ExecuteEvents.Execute(es.currentSelectedGameObject, new BaseEventData(es), ExecuteEvents.submitHandler);
        }
    }
}
