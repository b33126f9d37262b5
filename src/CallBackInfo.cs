/*
 * Stores named callbacks so several actions can stack on one key and run together by name.
 */
using System;
using System.Collections.Generic;

//关于回调接口
public class CallBackInfo
{
    //回调容器
    private Dictionary<string, Action> callbacks = new Dictionary<string, Action>();

    //添加某个键名的方法回调
    public void Add(string key, Action value)
    {
        // With a new key Get returns null, and null + value is just value.
        Set(key, Get(key) + value);
    }

    //执行方法回调
    public void Run(string key)
    {
        Action target;
        // A missing key or a null entry runs nothing, so Set(key, null) silences a key.
        if (callbacks.TryGetValue(key, out target) && target != null)
            target();
    }

    //设置键名为特定的值
    public void Set(string key, Action value)
    {
        callbacks[key] = value;
    }

    //获取键名对应的值
    public Action Get(string key)
    {
        Action result;
        callbacks.TryGetValue(key, out result);
        return result;
    }

}
