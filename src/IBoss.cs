/*
 * Boss enemy contract adding a death event; F_监听Boss死亡 subscribes a handler and ignores null.
 */
using System;

public interface IBoss:IEnemy
{
    event Action _Boss死亡;
    public void F_监听Boss死亡(Action action)
    {
        if (action!=null)
        {
            _Boss死亡+=action;
        }
    }
}
