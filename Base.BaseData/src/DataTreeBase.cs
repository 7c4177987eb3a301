/*
 * Implements a generic ordered tree in which each node keeps its own child list and a reference to
 * its parent, and T is expected to be the deriving node type, since the code converts between this
 * and T through object. Edits go through the node concerned: MoveUp and MoveDown reorder it among
 * its siblings, MoveLeft and MoveRight change its level, and Add, AddChild, Delete and Replace
 * change membership. Edits first look for a parent and turn any exception into false, and the Move
 * methods ask the matching Enable method before changing any list. Virtual Before hooks let
 * subclasses act first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base.BaseInterface;

namespace Base.BaseData
{
    public class DataTreeBase<T> : XmlStorageBase, IDataTreeBase<T>, IMoveOperation where T : IDataTreeBase<T>
    {
        /// <summary>
        /// Assigning a new list does not set Parent on the nodes in it; only AddChild, Add,
        /// MoveLeft, MoveRight and Replace set Parent.
        /// </summary>
        public DataList<T> Children
        {
            get { return m_children; }
            set { m_children = value; }
        }

        /// <summary>
        /// Null (default) marks a root; every edit except AddChild looks at this field first and
        /// returns false when it is missing.
        /// </summary>
        private T m_parent = default(T);
        public T Parent
        {
            get { return m_parent; }
            set
            {
                m_parent = value;
            }
        }

        public bool Expanded
        {
            get { return m_Expanded; }
            set { m_Expanded = value; }
        }

        private DataList<T> m_children = new DataList<T>();

        private bool m_Expanded = true;

        /// <summary>
        /// Starts as NORMAL; none of the tree edits here change it, so keeping it current is up to
        /// callers.
        /// </summary>
        private DefineEnum.DataOperation m_operationType = DefineEnum.DataOperation.NORMAL;
        public DefineEnum.DataOperation OperationType
        {
            get { return m_operationType; }
            set
            {
                m_operationType = value;
            }
        }

        /// <summary>
        /// Despite its name this returns a list, not an enumerator, filled in pre-order: for root R
        /// with children A (holding A1) and B it gives R, A, A1, B.
        /// </summary>
        public List<T> GetEnumerator()
        {
            List<T> objList = new List<T>();
            objList.Add((T)(object)this);
            GetEnumerator(ref objList, Children);
            return objList;
        }
        /// <summary>
        /// Same pre-order walk without the node itself: the example above gives A, A1, B.
        /// </summary>
        public List<T> GetChildrenEnumerator()
        {
            List<T> objList = new List<T>();
            GetEnumerator(ref objList, Children);
            return objList;
        }
        /// <summary>
        /// Appends each child and then that child's descendants before moving to the next child; a
        /// null list or child list just stops this branch, and recursion is as deep as the tree.
        /// </summary>
        public void GetEnumerator(ref List<T> objList, DataList<T> childList)
        {
            if (objList == null)
                return;

            if (childList == null)
                return;

            foreach (T info in childList)//子节点
            {
                objList.Add(info);
                //递归调用,查询子节点的子节
                GetEnumerator(ref objList, ((DataTreeBase<T>)(object)info).Children);
            }

        }

        /// <summary>
        /// 向上移动当前元素
        /// </summary>
        public bool MoveUp()
        {
            // The Enable check repeats the parent and index lookups below, so both must stay in
            // step.
            if (!MoveUpEnable()) return false; //不允许操作
            try
            {
                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取本元素在父类子节点中的顺序
                int nIndex = parent.Children.IndexOf((T)(object)this);
                // Index 0 (already first) and -1 (not among the parent's children) are refused.
                // With children A, B, C, moving B removes it from position 1 and inserts it at 0,
                // giving B, A, C.
                if (nIndex > 0 && nIndex < parent.Children.Count)
                {
                    ///删除该对象
                    parent.Children.RemoveAt(nIndex);
                    ///向上移动一个空间
                    parent.Children.Insert(nIndex - 1, (T)(object)this);
                    return true;
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 向下移动当前元素
        /// </summary>
        public bool MoveDown()
        {
            // MoveDownEnable allows any index below Count-1.
            if (!MoveDownEnable()) return false; //不允许操作

            try
            {

                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取本元素在父类子节点中的顺序
                int nIndex = parent.Children.IndexOf((T)(object)this);
                // The target index is taken after the removal: with A, B, C, removing B leaves A,
                // C, and inserting at 2 gives A, C, B.
                parent.Children.RemoveAt(nIndex);
                //向下移动一个空间
                parent.Children.Insert(nIndex + 1, (T)(object)this);
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 左移方法，减小当前节点的级别
        /// </summary>
        /// <returns></returns>
        public bool MoveLeft()
        {
            try
            {
                // Unlike MoveUp and MoveDown, the Enable check sits inside the try, so an
                // exception from it also yields false.
                if (!MoveLeftEnable()) return false; //不允许操作

                if (Parent == null)
                {
                    return false;
                }
                //获取父节点
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取上级节点
                DataTreeBase<T> preParent = parent.Parent as DataTreeBase<T>;
                if (preParent == null)
                {
                    return false;
                }
                //当前节点在父节点中的索引
                int selfIndex = parent.Children.IndexOf((T)(object)this);
                //父节点在上级节点中的索引
                int parentIndex = preParent.Children.IndexOf((T)(object)parent);
                //从父节点中移除当前节点
                parent.Children.RemoveAt(selfIndex);
                //在上级节点中加入子节点
                preParent.Children.Insert(parentIndex + 1, (T)(object)this);
                // The node is placed right after its old parent in the grandparent's list, keeping
                // its own children: with G holding P and Q and P holding X and Y, X.MoveLeft
                // leaves P with Y and G with P, X, Q.
                Parent = (T)(object)preParent;

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 当节点向右移动时的操作，一般是针对与一些记住父节点属性的子对象，移动时也要通知它们
        /// </summary>
        protected virtual void BeforeMoveRight()
        {

        }

        /// <summary>
        /// 右移方法，增大当前节点的级别
        /// </summary>
        /// <returns></returns>
        public bool MoveRight()
        {
            try
            {

                // Makes the node the last child of its previous sibling: with P holding A, B, C,
                // B.MoveRight leaves P with A, C and appends B to A's children.
                if (!MoveRightEnable()) return false; //不允许操作

                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                int index = parent.Children.IndexOf((T)(object)this);
                //要转向的父节点
                DataTreeBase<T> preSibling = null;

                //获取本元素在父类子节点中的顺序
                if (index > 0)
                {
                    // The previous sibling is converted with as, so a sibling that is not a
                    // DataTreeBase makes the move fail with false.
                    preSibling = parent.Children[index - 1] as DataTreeBase<T>;
                }

                if (preSibling == null)
                {
                    return false;
                }

                // The hook runs only after every check passes and before any list changes, so it
                // still sees the old parent and position.
                BeforeMoveRight();

                ///将本节点在其原有的父节点中删除
                parent.Children.Remove((T)(object)this);
                ///将该对象添加到兄弟节点中成为其子节点
                preSibling.Children.Add((T)(object)this);
                // Parent must be updated after the lists, otherwise later edits on this node would
                // look it up in the wrong child list.
                Parent = (T)(object)preSibling;

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断对象是否可以进行向上移动操作
        /// </summary>
        public bool MoveUpEnable()
        {
            // True only when the node sits at positions 1 to Count-1 among its parent's children.
            try
            {
                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取本元素在父类子节点中的顺序
                int nIndex = parent.Children.IndexOf((T)(object)this);

                //如果不是到头了
                if (nIndex > 0 && nIndex < parent.Children.Count)
                {
                    return true;
                }

                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断对象是否可以进行向下移动操作
        /// </summary>
        public bool MoveDownEnable()
        {
            // Only the last position is refused; an index below that counts as movable.
            try
            {
                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取本元素在父类子节点中的顺序
                int nIndex = parent.Children.IndexOf((T)(object)this);
                //如果不是尾巴
                if (nIndex < parent.Children.Count - 1)
                {
                    return true;
                }

                return false;
            }
            catch (System.Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 判断对象是否可以进行左移
        /// </summary>
        public bool MoveLeftEnable()
        {
            // Needs a grandparent only, whatever the node's position, so children of a root can
            // never move left.
            try
            {
                if (Parent == null)
                {
                    return false;
                }
                //获取父节点
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                //获取上级节点
                DataTreeBase<T> preParent = parent.Parent as DataTreeBase<T>;
                if (preParent == null)
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断该节点是否可以右移，级别增加
        /// </summary>
        /// <returns>true or false</returns>
        public bool MoveRightEnable()
        {
            // Needs an earlier sibling that is a DataTreeBase to become the new parent; a first
            // child cannot move right.
            try
            {
                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }
                int index = parent.Children.IndexOf((T)(object)this);
                //要转向的父节点
                DataTreeBase<T> preSibling = null;

                //获取本元素在父类子节点中的顺序
                if (index > 0)
                {
                    preSibling = parent.Children[index - 1] as DataTreeBase<T>;
                }

                if (preSibling == null)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 增加相同级别节点
        /// </summary>
        /// <param name="obj">待加入的节点</param>
        /// <returns>是否成功</returns>
        public bool Add(T obj)
        {
            try
            {
                // The hook runs before the parent check, so it also runs when the add then fails.
                BeforeAdd();
                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }

                int iIndex = parent.Children.IndexOf((T)(object)this);
                // If this node is not in its parent's list nothing is inserted, yet the method
                // still returns true.
                if (iIndex > -1)
                {
                    // The new node goes right after this one and shares its parent: with A, B, C,
                    // B.Add(X) gives A, B, X, C.
                    parent.Children.InsertAt(iIndex + 1, obj);
                    ((DataTreeBase<T>)(object)obj).Parent = Parent;
                }
                return true;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 当正在添加节点时，调用该函数，在添加之前可以做一些操作
        /// </summary>
        protected virtual void BeforeAdd()
        {

        }

        /// <summary>
        /// 向当前节点添加子节点
        /// </summary>
        /// <param name="newObject">子节点对象</param>
        /// <returns>是否成功</returns>
        public bool AddChild(T newObject, int index = -1) //向本节点添加子节点
        {
            try
            {
                // A node that is not a DataTreeBase is refused with false before the hook runs.
                DataTreeBase<T> obj = newObject as DataTreeBase<T>; //转类型
                if (obj != null)
                {
                    BeforeAdd();
                    // Only indexes 0 to Count-1 insert in place; the default -1 or any other value
                    // appends, so with three children index 1 inserts at position 1 while index 3
                    // appends.
                    if (index >= 0 && index < Children.Count)
                    {
                        Children.Insert(index, (T)(object)obj);
                    }
                    else
                    {
                        Children.Add((T)(object)obj);
                    }
                    // The node is not taken out of any earlier parent's list first, so adding a
                    // node that already has a parent leaves it listed there too.
                    obj.Parent = (T)(object)this;//设置父节点
                    return true;
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从父节中删除此节点
        /// </summary>
        /// <returns></returns>
        public bool Delete()
        {
            try
            {
                // The hook runs before the parent check, so a root also triggers it even though
                // the delete returns false.
                BeforeDelete();

                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                if (parent == null)
                {
                    return false;
                }

                // Returns false when the node is not in the parent's list; Parent is not cleared
                // and the node's own children stay attached to it.
                return parent.Children.Remove((T)(object)this);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 当删除物体时，调用此方法，可以在删除物体之前做一些工作
        /// </summary>
        protected virtual void BeforeDelete()
        {
        }

        /// <summary>
        /// 用一个节点替换当前的节点
        /// </summary>
        /// <param name="newObj">替换节点</param>
        /// <returns></returns>
        public bool Replace(T newObj)
        {
            try
            {
                // The hook runs before any check, so it also runs when the replacement is refused.
                BeforeReplace();

                if (Parent == null)
                {
                    return false;
                }
                //获取父类
                DataTreeBase<T> parent = Parent as DataTreeBase<T>;
                DataTreeBase<T> nObj = newObj as DataTreeBase<T>;
                if (nObj != null)
                {
                    //获取本元素在父类子节点中的顺序
                    int nIndex = parent.Children.IndexOf((T)(object)this);
                    ///将本元素移出
                    parent.Children.Remove((T)(object)this);
                    ///插入新元素
                    parent.Children.Insert(nIndex, (T)(object)nObj);
                    ///设置父节点
                    nObj.Parent = (T)(object)parent;
                    return true;
                }
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// 当替换物体时，调用此方法，可以在替换物体之前做一些工作
        /// </summary>
        protected virtual void BeforeReplace()
        {

        }

        /// <summary>
        /// 查找与此对象相关联的节点根据类型
        /// </summary>
        /// <param name="nodeType"></param>
        /// <returns></returns>
        public T GetNode(NodeType nodeType)
        {
            //获取父类
            DataTreeBase<T> parent = Parent as DataTreeBase<T>;
            // When Parent is null or not a DataTreeBase, Parent itself is returned, so a root gets
            // null rather than a sibling.
            if (parent == null) return Parent;
            int nIndex = 0;

            //获取本元素在父类子节点中的顺序
            nIndex = parent.Children.IndexOf((T)(object)this);
            // A node missing from its parent's list has no siblings to report.
            if (nIndex < 0) return default(T);

            // With A, B, C, B gives C as next and A as previous; C asking for next, or A asking
            // for previous, falls through to default.
            switch (nodeType)
            {
                case NodeType.NextSibling:  //下一个兄弟节点
                    if (nIndex < parent.Children.Count - 1)
                    {
                        return parent.Children[nIndex + 1];
                    }
                    break;
                case NodeType.PreviousSibling:  //上一个兄弟节点
                    if (nIndex > 0)
                    {
                        return parent.Children[nIndex - 1];
                    }
                    break;
                default:
                    break;
            }
            return default(T);
        }

        /// <summary>
        /// Sibling directions that GetNode can look up.
        /// </summary>
        public enum NodeType
        {
            NextSibling,    //下一个兄弟节点
            PreviousSibling,    //上一个兄弟节点
        }
    }
}
