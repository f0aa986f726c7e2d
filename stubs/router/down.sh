#!/usr/bin/env bash
# Takes down what up.sh made: router.py, the namespace and with it the veth pair.
namespace=${QZ_NAMESPACE:-quaviza-routers}
[ -f "/tmp/$namespace.pid" ] && kill "$(cat "/tmp/$namespace.pid")" 2>/dev/null
rm -f "/tmp/$namespace.pid"
ip netns pids "$namespace" 2>/dev/null | xargs -r kill 2>/dev/null
ip netns del "$namespace" 2>/dev/null
ip link del "${QZ_PC_INTERFACE:-qz-pc}" 2>/dev/null
exit 0
