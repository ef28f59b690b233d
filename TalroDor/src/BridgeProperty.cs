//有值更改事件
public delegate void MCPropertyEvent();
