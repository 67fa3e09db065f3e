#!/bin/sh
# Sample program of the stand-in host: records the environment handle it got and its arguments
# in launched.txt of its working folder.
echo "$DENKI_ENV $*" > launched.txt
