/*
 * Grid cells used for tile picking and for a path search with G/H/F costs and parent links.
 * initElement builds a rectangular grid of cell centres, and initElement2 builds a grid skewed
 * along the diagonals with row-major ids. getSingleChild finds the neighbour in each of eight
 * directions. getChild turns those neighbours into walkable candidates with step costs and a
 * Manhattan estimate. pointInFloor and pointsInFloor map a point to a cell, or to the 2×2 block
 * around its nearest corner. getDirection names the step between two adjacent cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only `body`, `bodyCategory` and `isPlace` lack `[NonSerialized]`.
/// </summary>
public class Element
{
    [NonSerialized]
    public int row;

    [NonSerialized]
    public int column;

    [NonSerialized]
    public float positionX;

    [NonSerialized]
    public float positionY;

    /// <summary>
    /// getChild writes each candidate's cost here rather than into `G`, always as `this.G` plus the
    /// step. The caller decides whether to adopt it, and `F` is not set in this class.
    /// </summary>
    [NonSerialized]
    public float CurrentG;

    [NonSerialized]
    public float G;

    [NonSerialized]
    public float H;

    [NonSerialized]
    public float F;

    [NonSerialized]
    public int id;

    [NonSerialized]
    public Element parent;

    /// <summary>
    /// getChild treats only `ElementCategory.NONE` cells as walkable.
    /// </summary>
    [NonSerialized]
    public ElementCategory elementCategory;

    public Floor body;
    public BodyCategory bodyCategory;
    public bool isPlace = true;
    public static Element[,] initElement( int m, int n, float sWidth, float sHeight, float offsetX, float offsetY) {
        Element[,] elements = new Element[m,n];
        for (int i = 0; i < m; i++) {
            for (int j = 0; j < n; j++) {
                // Column j drives x and row i drives y. With sWidth 2 and offsetX 0, column 0
                // centres at x = 1 and column 3 at x = 7.
                float positionX = offsetX + sWidth / 2 + j * sWidth;
                float positionY = offsetY + sHeight / 2 + i * sHeight;
                Element element = new Element();
                element.positionX = positionX;
                element.positionY = positionY;
                element.row = i;
                element.column = j;
                elements[i, j] = element;
            }
        }
        return elements;
    }

    /*
        创建如下类型的map
        /\/\/\/\
        \/\/\/\/
        /\/\/\/\
        \/\/\/\/
        */
    public static Element[,] initElement2( int m, int n, float sWidth, float sHeight, float offsetX, float offsetY){
        int count = 0;
        Element[,] elements = new Element[m, n];
        for (int i = 0; i < m; i++){
            for (int j = 0; j < n; j++){
                // Each step in i moves x by −sWidth, and each step in j moves it by +sWidth; both
                // move y by −sHeight. With offsets 0, sWidth 1 and sHeight 0.5: (1,0) is at (−1,
                // −0.5), (0,1) at (1, −0.5) and (1,1) at (0, −1).
                float positionX = offsetX - (i - j) * sWidth;
                float positionY = offsetY - ((i + j)* sHeight);
                Element element = new Element();
                element.positionX = positionX;
                element.positionY = positionY;
                element.row = i;
                element.column = j;
                // Ids run row-major, so id = i·n + j; with n = 4, cell (2,1) gets id 9.
                // initElement leaves every id at 0.
                element.id = count;
                count = count + 1;
                elements[i, j] = element;
            }
        }
        return elements;
    }

    //根据坐标获取孩子节点
    public List<Element> getChild( Element[,] elements, Element end){
        List < Element > childs = new List<Element>();
        Element top = this.getSingleChild(elements, DirType.North);
        Element bottom = this.getSingleChild(elements, DirType.South);
        Element left = this.getSingleChild(elements, DirType.West);
        Element right = this.getSingleChild(elements, DirType.East);
        Element leftTop = this.getSingleChild(elements, DirType.WestNorth);
        Element leftBottom =  this.getSingleChild(elements, DirType.WestSouth); 
        Element rightTop =  this.getSingleChild(elements, DirType.EastNorth); 
        Element rightBottom =  this.getSingleChild(elements, DirType.EastSouth); 

        // Straight steps cost 1 and diagonal steps 1.4. H is always the Manhattan distance in
        // cells to `end`, even after a diagonal step.
        if(top != null && top.elementCategory == ElementCategory.NONE){
            top.CurrentG =this.G + 1;
            top.H = Mathf.Abs(top.row - end.row) + Mathf.Abs(top.column - end.column);
            childs.Add(top);
        }
        if(bottom != null && bottom.elementCategory == ElementCategory.NONE){
            bottom.CurrentG =this.G + 1;
            bottom.H = Mathf.Abs(bottom.row - end.row) + Mathf.Abs(bottom.column - end.column);
            childs.Add(bottom);
        }
        if(left != null && left.elementCategory == ElementCategory.NONE){
            left.CurrentG =this.G + 1;
            left.H = Mathf.Abs(left.row - end.row) + Mathf.Abs(left.column - end.column);
            childs.Add(left);
        }
        if(right != null && right.elementCategory == ElementCategory.NONE){
            right.CurrentG =this.G + 1;
            right.H = Mathf.Abs(right.row - end.row) + Mathf.Abs(right.column - end.column);
            childs.Add(right);
        }
        if(leftTop != null && leftTop.elementCategory == ElementCategory.NONE){
            // A diagonal is kept only when at least one of the two straight cells beside it
            // compares equal to 0, the enum's default value. This stops a move from cutting
            // between two cells that are both nonzero.
            if(left.elementCategory == 0 || top.elementCategory == 0){
                leftTop.CurrentG =this.G + 1.4f;
                leftTop.H = Mathf.Abs(leftTop.row - end.row) + Mathf.Abs(leftTop.column - end.column);
                childs.Add(leftTop);
            }
        }
        if(leftBottom != null && leftBottom.elementCategory == ElementCategory.NONE){
            if(left.elementCategory == 0 || bottom.elementCategory == 0){
                leftBottom.CurrentG =this.G + 1.4f;
                leftBottom.H = Mathf.Abs(leftBottom.row - end.row) + Mathf.Abs(leftBottom.column - end.column);
                childs.Add(leftBottom);
            }
        }
        if(rightTop != null && rightTop.elementCategory == ElementCategory.NONE){
            if(right.elementCategory == 0 || top.elementCategory == 0){
                rightTop.CurrentG =this.G + 1.4f;
                rightTop.H = Mathf.Abs(rightTop.row - end.row) + Mathf.Abs(rightTop.column - end.column);
                childs.Add(rightTop);
            }
        }
        if(rightBottom != null && rightBottom.elementCategory == ElementCategory.NONE){
            if(right.elementCategory == 0 || bottom.elementCategory == 0){
                rightBottom.CurrentG =this.G + 1.4f;
                rightBottom.H = Mathf.Abs(rightBottom.row - end.row) + Mathf.Abs(rightBottom.column - end.column);
                childs.Add(rightBottom);
            }
        }
        return  childs;
    }

    //返回孩子元素
    public Element getSingleChild(Element[,] elements, DirType dir){
        // North is row−1, South row+1, West column−1 and East column+1. A neighbour outside the
        // m×n bounds gives null; for example, North of any row-0 cell.
        int m = elements.GetLength(0);
        int n = elements.GetLength(1);
        switch (dir){
            case DirType.South:
                if( row + 1 < m ){
                    return elements[row +1, column];
                }
                break;
            case DirType.North:
                if( row - 1 >= 0){
                    return elements[row -1, column];
                }
                break;
            case DirType.West:
                if( column - 1>= 0){
                    return elements[row, column - 1];
                }
                break;
            case DirType.East:
                if( column + 1< n){
                    return elements[row, column + 1];
                }
                break;
            case DirType.WestNorth:
                if( row - 1 >= 0 && column - 1 >= 0 ){
                    return elements[row -1, column - 1];
                }
                break;
            case DirType.WestSouth:
                if( row + 1 < m && column - 1 >= 0){
                    return elements[row +1, column - 1];
                }
                break;
            case DirType.EastNorth:
                if( row - 1 >= 0 && column + 1< n){
                    return elements[row -1, column + 1];
                }
                break;
            case DirType.EastSouth:
                if( row + 1 < m  && column + 1< n ){
                    return elements[row +1, column + 1];
                }
                break;
			default:
				break;
		}
        return  null;
    }

    //通过坐标点击地块
    public static Element pointInFloor(float x, float y, Element[,] elements, float sWidth, float  sHeight){
        int Hb = elements.GetUpperBound(0); int Wb = elements.GetUpperBound(1);
        // A linear scan that returns the first cell whose sWidth×sHeight box around its centre
        // contains the point. Edges are inclusive, so a point on a shared border goes to the cell
        // found first in row-major order. A point outside every box gives null.
        for (int i = elements.GetLowerBound(0); i <= Hb; i++) {
            for (int j = elements.GetLowerBound(1); j <= Wb; j++) {
                Element el = elements[i, j];
                if( x >= el.positionX - sWidth / 2 &&
                    x <= el.positionX + sWidth / 2 &&
                    y >= el.positionY -  sHeight / 2 && 
                    y <= el.positionY + sHeight / 2)
                {
                    return el;
                }
            }
        }
        return null;
    }

    //判断点击的位置是否在路中间
    public static List<Element> pointsInFloor(float x, float y, Element[,] elements, float sWidth, float sHeight,out float positionX, out float positionY){
        // Picks the quadrant of the hit cell that the point lies in and returns that cell plus the
        // three cells sharing that corner. The corner itself goes out through positionX and
        // positionY. For example, x right of centre and y below it uses rows row and row−1,
        // columns column and column+1, with the corner at (centre x + sWidth/2, centre y −
        // sHeight/2).
        Element ele = pointInFloor(x, y, elements, sWidth, sHeight);
        List<Element> elist = new List<Element>();
        int row = ele.row;
        int column = ele.column;
        // A point exactly on the cell's centre line, or a block that would leave the grid, matches
        // no branch below; the list is then empty and the position stays (0,0).
        positionX = 0;
        positionY = 0;
        if(x > ele.positionX && y <  ele.positionY && 
            ele.row != 0 && ele.column != elements.GetLength(1) - 1)
        {
            elist.Add(ele);
            elist.Add(elements[row,column + 1]);
            elist.Add(elements[row - 1,column + 1]);
            elist.Add(elements[row - 1,column]);
            positionX = ele.positionX + sWidth / 2;
            positionY = ele.positionY - sHeight / 2;
        }
        if(x <  ele.positionX && y < ele.positionY && 
            ele.row != 0 && ele.column != 0)
        {
            elist.Add(ele);
            elist.Add(elements[row,column - 1]);
            elist.Add(elements[row - 1,column - 1]);
            elist.Add(elements[row - 1, column]);
            positionX = ele.positionX - sWidth / 2;
            positionY = ele.positionY - sHeight / 2;
        }
        if(x <  ele.positionX && y > ele.positionY && 
            ele.row != elements.GetLength(0) - 1 && ele.column != 0)
        {
            elist.Add(ele);
            elist.Add(elements[row + 1,column]);
            elist.Add(elements[row + 1,column - 1]);
            elist.Add(elements[row,column - 1]);
            positionX = ele.positionX - sWidth / 2;
            positionY = ele.positionY + sHeight / 2;
        }
        if(x > ele.positionX && y >  ele.positionY && 
            ele.row != elements.GetLength(0) - 1 && ele.column != elements.GetLength(1) - 1)
        {
            elist.Add(ele);
            elist.Add(elements[row,column + 1]);
            elist.Add(elements[row + 1,column + 1]);
            elist.Add(elements[row + 1,column]);
            positionX = ele.positionX + sWidth / 2;
            positionY = ele.positionY + sHeight / 2;
        }
        return elist;
    }

    /// <summary>
    /// Classifies the row/column delta between two cells. East is also returned for identical or
    /// non-adjacent cells.
    /// </summary>
    public static DirType getDirection(Element current, Element next){
        if(next.row - current.row == 0 && next.column - current.column == 1){
            return DirType.East;
        }else if(next.row - current.row == 1 && next.column - current.column == 0){
            return DirType.South;
        }else if(next.row - current.row == 0 && next.column - current.column == -1){
            return DirType.West;
        }else if(next.row - current.row == -1 && next.column - current.column == 0){
            return DirType.North;
        }else if(next.row - current.row == 1 && next.column - current.column == 1){
            return DirType.EastSouth;
        }else if(next.row - current.row == 1 && next.column - current.column == -1){
            return DirType.WestSouth;
        }else if(next.row - current.row == -1 && next.column - current.column == -1){
            return DirType.WestNorth;
        }else if(next.row - current.row == -1 && next.column - current.column == 1){
            return DirType.EastNorth;
        }
        return DirType.East;
    }
}
